// The start: plays the engine's part and no more. It creates the root context's object, registers
// the root objects of each scene the game loads, loads "Loading" and runs frames; then it reads
// commands from standard input (tap View.Method, set View.Field value, wait seconds, pause, show, quit)
// and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Boot();
        PlayerLoop.Run(1f);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap":
                    Tap(argument);
                    break;
                case "set":
                    Set(argument);
                    break;
                case "pause":
                    PlayerLoop.Pause(true);
                    PlayerLoop.RunFrame();
                    PlayerLoop.Pause(false);
                    break;
                case "wait":
                    PlayerLoop.Run(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    continue;
            }
            PlayerLoop.Run(0.5f);
            Show();
        }
    }

    /// <summary>
    /// The engine's start: the root context's object awakes first, then the first scene loads.
    /// </summary>
    public static void Boot()
    {
        RegisterScenes();
        new GameObject("Root Context View").AddComponent<RootContextView>();
        SceneManager.LoadScene("Loading", LoadSceneMode.Single);
    }

    static void RegisterScenes()
    {
        PlayerLoop.RegisterScene("Loading", () =>
        {
            Transform context = new GameObject("Loading Context View").AddComponent<LoadingContextView>().transform;
            Put<LoadingView>(context);
        });
        PlayerLoop.RegisterScene("Home", () =>
        {
            Put<HomeView>();
            Put<MenuView>();
            Put<HeroHudView>();
            Put<ResourceHudView>().ResourceName = "coins";
            Put<ResourceHudView>().ResourceName = "catnip";
            Put<EnergyHudView>();
            Put<KTNotificationsManager>();
            Put<FacebookInit>();
        });
        PlayerLoop.RegisterScene("Region", () =>
        {
            Transform context = new GameObject("Region Context View").AddComponent<RegionContextView>().transform;
            Camera(context);
            Put<SceneLight>(context);
            Put<RegionView>(context);
            Put<MenuView>(context);
            Put<HeroHudView>(context);
            Put<EnergyHudView>(context);
        });
        PlayerLoop.RegisterScene("Battle", () => BattleScene(new GameObject("Battle Context View").AddComponent<BattleContextView>().transform));
        PlayerLoop.RegisterScene("BattleTest", () => BattleScene(new GameObject("Battle Test Context View").AddComponent<BattleTestContextView>().transform));
    }

    static void BattleScene(Transform context)
    {
        Camera(context);
        Put<SceneLight>(context);
        Put<BattleView>(context).name = "BattleView";
        Put<HeartSpawner>(context);
        Put<TapHandler>(context);
    }

    static void Camera(Transform parent)
    {
        BattleCam cam = Put<BattleCam>(parent);
        cam.gameObject.tag = "MainCamera";
        if (cam.GetComponent<Camera>() == null)
        {
            cam.gameObject.AddComponent<Camera>();
        }
    }

    // A scene's object: the blank prefab of that component (its art is not shipped), under parent.
    static T Put<T>(Transform parent = null) where T : Component
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + typeof(T).Name), parent);
        go.name = typeof(T).Name;
        return go.GetComponent<T>();
    }

    // "tap <name>" with no method: a tap on the active 3D object of that name (a map node).
    static void Tap(string target)
    {
        GameObject tapped = target.Contains('.') ? null : GameObject.Find(target);
        if (tapped != null)
        {
            PlayerLoop.Click(tapped);
            return;
        }
        string methodName;
        MonoBehaviour view = Find(target, out methodName);
        MethodInfo method = view == null ? null : view.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
        if (method == null)
        {
            Console.WriteLine("no active " + target);
            return;
        }
        try
        {
            method.Invoke(view, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
    }

    // "set View.Field value": sets the value of that Slider field of the view, as a player's drag does.
    static void Set(string argument)
    {
        string[] words = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string fieldName;
        MonoBehaviour view = Find(words[0], out fieldName);
        FieldInfo field = view == null ? null : view.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        Slider slider = field == null ? null : field.GetValue(view) as Slider;
        if (slider == null)
        {
            Console.WriteLine("no slider " + words[0]);
            return;
        }
        slider.value = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
    }

    // The view that "Type.Member" names (the newest active one of that type) or "Type#N.Member" names
    // (the Nth of that type, from 1, in the order show prints them), and the member's name.
    static MonoBehaviour Find(string target, out string member)
    {
        int dot = target.LastIndexOf('.');
        string typeName = dot > 0 ? target.Substring(0, dot) : target;
        member = dot > 0 ? target.Substring(dot + 1) : "";
        string[] named = typeName.Split('#');
        int number;
        return named.Length == 2 && int.TryParse(named[1], out number)
            ? Views().Where(v => v.GetType().Name == named[0]).ElementAtOrDefault(number - 1)
            : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(v => v.GetType().Name == typeName);
    }

    /// <summary>
    /// Prints the scene, then each active view from the top down with its number where its type
    /// appears more than once, its labels' texts, its tap targets (public methods with no
    /// parameters that its own classes declare) and the buttons and images it refers to that are off.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("== scene " + SceneManager.GetActiveScene().name);
        List<View> views = Views().ToList();
        foreach (View view in views)
        {
            List<View> same = views.Where(v => v.GetType().Name == view.GetType().Name).ToList();
            string labels = string.Join(" | ", Labels(view.gameObject).Where(t => !string.IsNullOrEmpty(t)).Select(t => "\"" + t + "\""));
            string taps = string.Join(" ", TapTargets(view.GetType()));
            string off = string.Join(", ", Off(view));
            int depth = 0;
            for (Transform t = view.transform.parent; t != null; t = t.parent)
            {
                depth += t.GetComponent<View>() != null ? 1 : 0;
            }
            Console.WriteLine(new string(' ', 2 * depth) + view.GetType().Name + (same.Count > 1 ? "#" + (same.IndexOf(view) + 1) : "")
                + (labels.Length > 0 ? "  " + labels : "") + (taps.Length > 0 ? "  [" + taps + "]" : "") + (off.Length > 0 ? "  off: " + off : ""));
        }
        Console.Out.Flush();
    }

    // The active views from the top down, in the order show prints them.
    static IEnumerable<View> Views()
    {
        return PlayerLoop.RootObjects.SelectMany(Views);
    }

    static IEnumerable<View> Views(GameObject go)
    {
        View view = go.GetComponent<View>();
        IEnumerable<View> below = go.transform.Cast<Transform>().SelectMany(child => Views(child.gameObject));
        return !go.activeInHierarchy ? Enumerable.Empty<View>() : view != null ? below.Prepend(view) : below;
    }

    // The serialized fields of a view (public or [SerializeField]) that refer to a button a player
    // can't press (its object inactive, or not interactable: BFButton.IsEnabled false) or to an
    // inactive image.
    static IEnumerable<string> Off(View view)
    {
        for (Type type = view.GetType(); type.Assembly == typeof(RootContextView).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Component c = f.IsPublic || f.IsDefined(typeof(SerializeField), true) ? f.GetValue(view) as Component : null;
                Button button = c is BFButton || c is Button ? c.GetComponent<Button>() : null;
                if ((button != null || c is Image) && (!c.gameObject.activeInHierarchy || button != null && !button.interactable))
                {
                    yield return f.Name;
                }
            }
        }
    }

    // The texts of the labels of a view: its own object and its children that are not views.
    static IEnumerable<string> Labels(GameObject go)
    {
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            yield return text.text;
        }
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeInHierarchy && child.GetComponent<View>() == null)
            {
                foreach (string t in Labels(child.gameObject))
                {
                    yield return t;
                }
            }
        }
    }

    static IEnumerable<string> TapTargets(Type type)
    {
        return type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.GetParameters().Length == 0 && m.ReturnType == typeof(void) && !m.IsSpecialName
                && m.DeclaringType.Assembly == typeof(RootContextView).Assembly
                && m.DeclaringType != typeof(InjectedView) && m.DeclaringType != typeof(ScreenView))
            .Select(m => m.Name).Distinct();
    }
}
