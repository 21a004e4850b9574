// Stands in for the Unity engine's main loop. Not a Unity API: the host (and the tests) drive
// frames through it: scene loads, Start, Update, coroutines, Invoke, then pending destroys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<string, LoadSceneMode>> pendingLoads = new List<KeyValuePair<string, LoadSceneMode>>();
        internal static readonly HashSet<string> loadedScenes = new HashSet<string>();
        internal static string activeScene = "";
        internal static int assetMode;
        internal static int frame;
        static GameObject clicked;
        static int clickFrame = -1;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string buildingScene;
        internal static List<GameObject> sceneBuild;

        public static float FrameTime { get; set; } = 1f / 30f;

        public static IEnumerable<GameObject> RootObjects
        {
            get { return objects.Where(o => o.transform.parent == null && !o.destroyed).ToArray(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static void RunFrame()
        {
            frame++;
            // Time advances by the fixed FrameTime times timeScale on every frame, whatever
            // wall-clock time passes. Unity measures the real time between frames instead.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            LoadPendingScenes();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                StartIfNeeded(mb);
            }
            // Only Start and Update are sent here. This loop has no FixedUpdate, LateUpdate or
            // rendering callbacks, which Unity also calls.
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.destroyed && mb.isActiveAndEnabled)
                {
                    StartIfNeeded(mb);
                    Send(mb, "Update");
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.destroyed)
                {
                    mb.Tick();
                }
            }
            DestroyPending();
        }

        /// <summary>
        /// A tap on a 3D object: in the next frame the mouse button goes down and a ray hits that
        /// object (there are no colliders).
        /// </summary>
        public static void Click(GameObject target)
        {
            clicked = target;
            clickFrame = frame + 1;
        }

        internal static GameObject Clicked
        {
            get { return clickFrame == frame && clicked != null && clicked.activeInHierarchy ? clicked : null; }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 0.001f); i > 0; i--)
            {
                RunFrame();
            }
        }

        // Sends OnApplicationPause to every live behaviour, as the device does when the app goes
        // to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    Send(mb, "OnApplicationPause", paused);
                }
            }
        }

        public static void Reset()
        {
            pendingLoads.Clear();
            foreach (GameObject go in RootObjects)
            {
                DestroyNow(go);
            }
            pendingDestroy.Clear();
            objects.Clear();
            behaviours.Clear();
            loadedScenes.Clear();
            builders.Clear();
            activeScene = "";
            frame = 0;
            clicked = null;
            FrameTime = 1f / 30f;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Resources.cache.Clear();
            PlayerPrefs.values = null;
        }

        internal static void Register(GameObject go)
        {
            go.sceneName = buildingScene ?? activeScene;
            objects.Add(go);
        }

        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (!mb.started && !mb.destroyed && mb.awoken && mb.isActiveAndEnabled)
            {
                mb.started = true;
                Send(mb, "Start");
            }
        }

        // Awake (once), then OnEnable if enabled, as on an object that becomes active.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                Send(mb, "OnApplicationPause", false);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                Send(mb, "OnEnable");
            }
        }

        // Fires OnEnable/OnDisable through a subtree whose activeInHierarchy changed.
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.asset)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || go.activeInHierarchy != nowActive)
                {
                    continue;
                }
                if (nowActive)
                {
                    Wake(mb);
                }
                else
                {
                    mb.StopAllRoutines();
                    if (mb.enabled)
                    {
                        Send(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.go.activeSelf)
                {
                    ActiveChanged(child.go, nowActive);
                }
            }
        }

        // Makes objects built in asset mode live: registers them, then wakes their active
        // behaviours (as Unity does once a whole scene or prefab is in place).
        internal static void GoLive(List<GameObject> tree)
        {
            tree = tree.FindAll(go => !go.destroyed);
            foreach (GameObject go in tree)
            {
                go.asset = false;
                Register(go);
                behaviours.AddRange(go.components.OfType<MonoBehaviour>());
            }
            foreach (GameObject go in tree)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!mb.destroyed && go.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
        }

        internal static void Flatten(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Flatten(child.go, into);
            }
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (obj is GameObject)
                    {
                        DestroyNow((GameObject)obj);
                    }
                    else if (obj is Component)
                    {
                        DestroyComponent((Component)obj);
                    }
                    else
                    {
                        obj.destroyed = true;
                    }
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Transform))
                {
                    DestroyComponent(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.go);
            }
            go.transform.Attach(null);
            go.destroyed = true;
            go.transform.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed || c is Transform)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllRoutines();
                mb.CancelInvoke();
                if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "OnDisable");
                }
                if (mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        static void LoadPendingScenes()
        {
            KeyValuePair<string, LoadSceneMode>[] loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (KeyValuePair<string, LoadSceneMode> load in loads)
            {
                Action build;
                if (!builders.TryGetValue(load.Key, out build))
                {
                    Debug.LogError("Scene '" + load.Key + "' couldn't be loaded: no builder is registered under that name");
                    continue;
                }
                if (load.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject go in RootObjects)
                    {
                        if (go.sceneName != DontDestroyScene)
                        {
                            DestroyNow(go);
                        }
                    }
                    loadedScenes.Clear();
                    activeScene = load.Key;
                }
                loadedScenes.Add(load.Key);
                buildingScene = load.Key;
                sceneBuild = new List<GameObject>();
                List<GameObject> built = sceneBuild;
                try
                {
                    build();
                }
                finally
                {
                    sceneBuild = null;
                    GoLive(built);
                    buildingScene = null;
                }
            }
        }

        // As Unity, the last loaded scene can't be unloaded: the next Single load replaces it.
        internal static bool Unload(string sceneName)
        {
            if (loadedScenes.Count < 2 || !loadedScenes.Remove(sceneName))
            {
                return false;
            }
            foreach (GameObject go in RootObjects)
            {
                if (go.sceneName == sceneName)
                {
                    Object.Destroy(go);
                }
            }
            return true;
        }

        // Unity messages: found by name on the type or a base type, whatever their access.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            }
            methods[key] = found;
            return found;
        }

        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
