// The start: plays the engine's part and no more. It creates the root context's object, registers
// the root objects of each scene the game loads, loads "Loading" and runs frames; then it reads
// commands from standard input (tap View.Method, wait seconds, show, quit) and prints the screen.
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
        int dot = target.LastIndexOf('.');
        string typeName = dot > 0 ? target.Substring(0, dot) : target;
        string methodName = dot > 0 ? target.Substring(dot + 1) : "";
        MonoBehaviour view = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(v => v.GetType().Name == typeName);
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

    /// <summary>
    /// Prints the scene, then each active view from the top down with its labels' texts and its
    /// tap targets (public methods with no parameters that its own classes declare).
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("== scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in PlayerLoop.RootObjects)
        {
            Show(root, 0);
        }
        Console.Out.Flush();
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        View view = go.GetComponent<View>();
        if (view != null)
        {
            string labels = string.Join(" | ", Labels(go).Where(t => !string.IsNullOrEmpty(t)).Select(t => "\"" + t + "\""));
            string taps = string.Join(" ", TapTargets(view.GetType()));
            Console.WriteLine(new string(' ', 2 * depth) + view.GetType().Name + (labels.Length > 0 ? "  " + labels : "") + (taps.Length > 0 ? "  [" + taps + "]" : ""));
            depth++;
        }
        foreach (Transform child in go.transform)
        {
            Show(child.gameObject, depth);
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
