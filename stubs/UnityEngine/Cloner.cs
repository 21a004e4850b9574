// Stands in for the Unity engine's Instantiate: a deep clone of an object, its children and its
// components' serialized field values; references inside the cloned hierarchy point at the clones.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static bool IsEngine(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static Object Instantiate(Object original, Transform parent = null)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)CloneValue(original, map, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone;
            List<Component> sources = new List<Component>();
            PlayerLoop.assetMode++;
            try
            {
                clone = CloneTree(source, map, sources);
                foreach (Component c in sources)
                {
                    CopyFields(c, (Component)map[c], map);
                }
            }
            finally
            {
                PlayerLoop.assetMode--;
            }
            clone.name = source.name + "(Clone)";
            clone.transform.localPos = source.transform.position;
            clone.transform.localRot = source.transform.rotation;
            clone.transform.localScl = source.transform.LossyScale;
            if (parent != null)
            {
                clone.transform.Attach(parent);
            }
            List<GameObject> tree = new List<GameObject>();
            PlayerLoop.Flatten(clone, tree);
            if (PlayerLoop.sceneBuild != null)
            {
                // A scene's objects wake together once the whole scene is in place.
                PlayerLoop.sceneBuild.AddRange(tree);
            }
            else
            {
                PlayerLoop.GoLive(tree);
            }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.blank = source.blank;
            if (!source.activeSelf)
            {
                clone.SetActive(false);
            }
            RectTransform from = (RectTransform)source.transform;
            RectTransform to = (RectTransform)clone.transform;
            to.localPos = from.localPos;
            to.localRot = from.localRot;
            to.localScl = from.localScl;
            to.sizeDelta = from.sizeDelta;
            map[source] = clone;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = clone;
                clone.components.Add(copy);
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.go, map, sources).transform.Attach(to);
            }
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngine(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (engine || IsSerialized(f) && Serializable(f.FieldType))
                    {
                        f.SetValue(to, CloneValue(f.GetValue(from), map, false));
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            // Any class marked [Serializable] passes, so Dictionary and HashSet fields are
            // deep-copied into the clone here. Unity does not serialize them, so its Instantiate
            // leaves them as the new component's own initializers set them.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && (t.IsDefined(typeof(SerializableAttribute), false) || IsEngine(t)) && !typeof(Delegate).IsAssignableFrom(t));
        }

        // Objects inside the clone map to their clones, other engine objects stay shared (but for
        // materials, which are per renderer); arrays and serializable classes are copied.
        static object CloneValue(object value, Dictionary<object, object> map, bool top)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            // A Material held in a field is copied for each clone here, while Unity's Instantiate
            // leaves the clone referring to the same material as the original.
            if (value is Object && !top && !(value is Material))
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map, false), i);
                }
                return copy;
            }
            if (!Serializable(value.GetType()))
            {
                return value;
            }
            object clone = memberwiseClone.Invoke(value, null);
            // Recording the clone before copying fields keeps shared and cyclic references shared
            // in the copy. Unity serializes plain [Serializable] class instances by value, so two
            // fields pointing at one instance end up with separate copies there.
            map[value] = clone;
            for (Type t = value.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!f.FieldType.IsValueType)
                    {
                        f.SetValue(clone, CloneValue(f.GetValue(value), map, false));
                    }
                }
            }
            if (clone is Object)
            {
                ((Object)clone).destroyed = false;
            }
            return clone;
        }
    }
}
