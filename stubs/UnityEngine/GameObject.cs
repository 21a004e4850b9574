// Stands in for the Unity engine (UnityEngine.GameObject): components, active state with
// OnEnable/OnDisable, lookup by name and tag. No rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        internal bool blank;
        internal string sceneName;
        bool active = true;
        readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform to an
            // object made with new GameObject.
            ownTransform = new RectTransform();
            ownTransform.go = this;
            components.Add(ownTransform);
            asset = PlayerLoop.assetMode > 0 || PlayerLoop.sceneBuild != null;
            if (!asset)
            {
                PlayerLoop.Register(this);
            }
            else if (PlayerLoop.assetMode == 0)
            {
                PlayerLoop.sceneBuild.Add(this);
            }
        }

        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
        /// defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return !asset && !destroyed && active && (ownTransform.parentT == null || ownTransform.parentT.go.activeInHierarchy); }
        }

        internal GameObject Root
        {
            get { Transform t = ownTransform; while (t.parentT != null) t = t.parentT; return t.go; }
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy)
            {
                PlayerLoop.ActiveChanged(this, !before);
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        // On a blank placeholder object (a prefab with no data, see Resources) an engine component
        // that the code looks for stands for the prefab's missing data: a blank one is added.
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            if (blank && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && Cloner.IsEngine(type))
            {
                return AddComponent(type);
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.active)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.ownTransform.children)
            {
                Collect(child.go, found);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (!asset && mb != null)
            {
                PlayerLoop.behaviours.Add(mb);
                if (activeInHierarchy)
                {
                    PlayerLoop.Wake(mb);
                }
            }
            return c;
        }

        public static GameObject Find(string name)
        {
            // Names are compared whole, against each object's own name only. Unity's Find follows
            // a path such as "Parent/Child" through the hierarchy, and this stub does not.
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, while Unity throws for it.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
