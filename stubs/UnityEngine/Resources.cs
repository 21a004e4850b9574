// Stands in for the Unity engine (UnityEngine.Resources and TextAsset). A file under the output's
// Resources/ folder gives a TextAsset. Art is not shipped: a path with no file gives a blank
// placeholder of the asked type, and a GameObject path a blank prefab carrying the component
// that the path's last segment names (Prefabs/<TypeName>), its serialized references filled
// with blank children (engine components looked up on them are added blank, see GameObject);
// Resources/PrefabComponents.json adds the components of prefabs whose name is not a type, of
// their named children, and those that always sit beside a component type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
        }

        public byte[] bytes { get; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        static List<KeyValuePair<string, string[]>> prefabComponents;

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (cache.TryGetValue((path, systemTypeInstance), out asset) && asset != null)
            {
                return asset;
            }
            string file = FindFile(path);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
            {
                asset = BlankPrefab(path, name);
            }
            else
            {
                asset = Blank(systemTypeInstance);
            }
            if (asset != null)
            {
                asset.name = name;
                cache[(path, systemTypeInstance)] = asset;
            }
            return asset;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (File.Exists(full) || !Directory.Exists(dir))
            {
                return File.Exists(full) ? full : null;
            }
            string fileName = Path.GetFileName(full);
            return Directory.GetFiles(dir, fileName + ".*").OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == fileName);
        }

        // A blank asset (missing art) of the given type, or null for types that are not art.
        internal static Object Blank(Type type)
        {
            if (type == typeof(Texture))
            {
                type = typeof(Texture2D);
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)
                || type == typeof(GameObject) || type == typeof(TextAsset)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            Object blank = (Object)Activator.CreateInstance(type, true);
            Sprite sprite = blank as Sprite;
            if (sprite != null)
            {
                sprite.texture = new Texture2D();
            }
            return blank;
        }

        // The prefab carries the component that its name names, and the components that
        // Resources/PrefabComponents.json lists for the first pattern (* for any text) that fits
        // its path: the prefabs whose name is not a type. An entry "Field=Type" also wires the
        // serialized fields of that name to the component of that type on the prefab itself
        // ("Field=null": the prefab leaves that field empty); "tag=Name" tags the prefab;
        // "Child/Path.Field=value" sets a plain serialized value on that child's components.
        static GameObject BlankPrefab(string path, string typeName)
        {
            PlayerLoop.assetMode++;
            try
            {
                GameObject prefab = new GameObject(typeName);
                prefab.blank = true;
                List<string> names = new List<string> { typeName };
                names.AddRange(PrefabComponents(path));
                List<Component> wiredComponents = new List<Component>();
                Dictionary<string, Object> wired = new Dictionary<string, Object>();
                List<string[]> values = new List<string[]>();
                // The wired components first, so that the fields filled below find them.
                foreach (string name in names.OrderBy(n => n.Contains("=") ? 0 : 1))
                {
                    string[] pair = name.Split('=');
                    if (pair[0].Contains('.'))
                    {
                        values.Add(pair);
                        continue;
                    }
                    if (pair[0] == "tag")
                    {
                        prefab.tag = pair[1];
                        continue;
                    }
                    // "Child/Path/Type": the component sits on that named child (Transform: none).
                    GameObject owner = prefab;
                    string[] parts = pair[pair.Length - 1].Split('/');
                    for (int i = 0; i < parts.Length - 1; i++)
                    {
                        owner = Child(owner.transform, parts[i]);
                    }
                    Type type = ComponentType(parts[parts.Length - 1]);
                    if (pair.Length > 1)
                    {
                        Component component = type == null ? null : owner.components.FirstOrDefault(c => c.GetType() == type);
                        if (type != null && component == null)
                        {
                            wiredComponents.Add(component = owner.AddComponent(type));
                        }
                        if (type != null || pair[1] == "null")
                        {
                            wired[pair[0]] = component;
                        }
                    }
                    else if (type != null && owner.GetComponent(type) == null)
                    {
                        Fill(owner.AddComponent(type), new HashSet<Type> { type }, wired);
                    }
                }
                foreach (Component component in wiredComponents)
                {
                    Fill(component, new HashSet<Type> { component.GetType() }, wired);
                }
                FillLists(prefab);
                // "Child/Path.Field=value": a plain serialized value of the components on that child.
                foreach (string[] value in values)
                {
                    int dot = value[0].LastIndexOf('.');
                    Transform holder = prefab.transform.Find(value[0].Substring(0, dot));
                    foreach (Component component in holder == null ? new List<Component>() : holder.gameObject.components)
                    {
                        FieldInfo f = component.GetType().GetField(value[0].Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        f?.SetValue(component, Convert.ChangeType(value[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                return prefab;
            }
            finally
            {
                PlayerLoop.assetMode--;
            }
        }

        static IEnumerable<string> PrefabComponents(string path)
        {
            if (prefabComponents == null)
            {
                string file = FindFile("PrefabComponents");
                prefabComponents = file == null ? new List<KeyValuePair<string, string[]>>()
                    : System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)).ToList();
            }
            foreach (KeyValuePair<string, string[]> pattern in prefabComponents)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(path, "^" + System.Text.RegularExpressions.Regex.Escape(pattern.Key).Replace("\\*", ".*") + "$"))
                {
                    return pattern.Value;
                }
            }
            return new string[0];
        }

        static Type ComponentType(string typeName)
        {
            Type found;
            if (!componentTypes.TryGetValue(typeName, out found))
            {
                found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                    .FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);
                componentTypes[typeName] = found;
            }
            return found;
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        // A serialized list or array of components (or of GameObjects) holds those on (or those
        // that are) the children of the child named after it (that Resources/PrefabComponents.json
        // gives: "List/Item/Type"), else none, in order.
        static void FillLists(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                for (Type t = component.GetType(); t != null && !Cloner.IsEngine(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Type type = f.FieldType;
                        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
                        if (!Cloner.IsSerialized(f) || element == null || !typeof(Component).IsAssignableFrom(element) && element != typeof(GameObject)
                            || f.GetValue(component) != null && ((System.Collections.IList)f.GetValue(component)).Count > 0)
                        {
                            continue;
                        }
                        List<Object> items = new List<Object>();
                        Transform holder = component.transform.Find(f.Name);
                        foreach (Transform item in holder == null ? new List<Transform>() : holder.children)
                        {
                            Object found = element == typeof(GameObject) ? item.gameObject : item.gameObject.GetComponent(element);
                            if (found != null)
                            {
                                items.Add(found);
                            }
                        }
                        System.Collections.IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (System.Collections.IList)Activator.CreateInstance(type);
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (type.IsArray)
                            {
                                list[i] = items[i];
                            }
                            else
                            {
                                list.Add(items[i]);
                            }
                        }
                        f.SetValue(component, list);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                FillLists(child.gameObject);
            }
        }

        // Fills the null serialized object references of a blank prefab's component with blank
        // children and assets, without entering a component type twice on one path.
        static void Fill(Component component, HashSet<Type> path, Dictionary<string, Object> wired)
        {
            // A component type listed in Resources/PrefabComponents.json brings the components
            // that always sit beside it (or on its named children: "Child/Type"); "Field=Type":
            // that field refers to a prefab (an asset, not a child) carrying that type.
            foreach (string name in PrefabComponents(component.GetType().Name))
            {
                string[] pair = name.Split('=');
                if (pair.Length > 1)
                {
                    if (!wired.ContainsKey(pair[0]))
                    {
                        GameObject asset = new GameObject(pair[0]);
                        asset.blank = true;
                        Type assetType = ComponentType(pair[1]);
                        if (assetType != null)
                        {
                            // A prefab of its own: its fields are wired apart from this one's.
                            Fill(asset.AddComponent(assetType), new HashSet<Type> { assetType }, new Dictionary<string, Object>());
                        }
                        wired[pair[0]] = asset;
                    }
                    continue;
                }
                GameObject owner = component.gameObject;
                string[] parts = name.Split('/');
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    owner = Child(owner.transform, parts[i]);
                }
                Type type = ComponentType(parts[parts.Length - 1]);
                if (type != null && owner.GetComponent(type) == null && path.Add(type))
                {
                    Fill(owner.AddComponent(type), path, wired);
                    path.Remove(type);
                }
            }
            for (Type t = component.GetType(); t != null && !Cloner.IsEngine(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = f.FieldType;
                    if (!Cloner.IsSerialized(f) || f.GetValue(component) != null || !typeof(Object).IsAssignableFrom(type.IsArray ? type.GetElementType() : type))
                    {
                        continue;
                    }
                    object value = null;
                    Object own;
                    if (wired.TryGetValue(f.Name, out own) && ((object)own == null || type.IsInstanceOfType(own)))
                    {
                        value = own;
                    }
                    else if (type.IsArray)
                    {
                        value = Array.CreateInstance(type.GetElementType(), 0);
                    }
                    else if (type == typeof(GameObject))
                    {
                        value = Child(component.transform, f.Name);
                    }
                    else if (typeof(Component).IsAssignableFrom(type))
                    {
                        if (!type.IsAbstract && path.Add(type))
                        {
                            GameObject child = Child(component.transform, f.Name);
                            Component added = typeof(Transform).IsAssignableFrom(type) ? child.transform : child.GetComponent(type) ?? child.AddComponent(type);
                            Fill(added, path, wired);
                            path.Remove(type);
                            value = added;
                        }
                    }
                    else
                    {
                        value = Blank(type);
                    }
                    f.SetValue(component, value);
                }
            }
        }

        // The owner's child of that name, made blank if there is none yet.
        static GameObject Child(Transform owner, string name)
        {
            Transform found = owner.Find(name);
            if (found != null)
            {
                return found.gameObject;
            }
            GameObject child = new GameObject(name);
            child.blank = true;
            child.transform.Attach(owner);
            return child;
        }
    }
}
