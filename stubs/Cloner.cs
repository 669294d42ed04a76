// Stand-in for the engine's serialiser: what a new component's fields hold and how Instantiate
// copies a hierarchy. Written from the scripts' needs in src/. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static GameObject CloneTree(GameObject source, Transform parent, bool place, Vector3 position, Quaternion rotation,
            out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Host.suspend++;
            GameObject root;
            try
            {
                root = CloneObject(source, map);
                foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (place)
                {
                    root.transform.position = position;
                    root.transform.rotation = rotation;
                }
                else if (parent == null)
                {
                    root.transform.position = source.transform.position;
                    root.transform.rotation = source.transform.rotation;
                }
            }
            finally { Host.suspend--; }
            if (root.activeInHierarchy) Host.Activation(root, true);
            return root;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy;
                if (c is Transform)
                {
                    if (c is RectTransform) go.AddComponent(typeof(RectTransform));
                    copy = go.transform;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = go;
                    go.components.Add(copy);
                }
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static bool Copied(FieldInfo f, bool engineType)
        {
            // Readonly fields pass this check and get copied, unlike Unity, which does not
            // serialise readonly fields.
            if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (engineType) return true;
            // Private script fields are never copied, even with SerializeField, unlike Unity,
            // which copies private fields that carry that attribute.
            if (!f.IsPublic) return false;
            Type t = f.FieldType;
            // A list of lists or an array of arrays passes here and is copied, unlike Unity, which
            // does not serialise nested collections.
            return !t.IsInterface && !(t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>));
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (Copied(f, t.Assembly == Engine)) f.SetValue(dst, Map(f.GetValue(src), map, 0));
        }

        static object Map(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > 10) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list) copy.Add(Map(e, map, depth + 1));
                return copy;
            }
            if (v is IDictionary dict && t.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) copy[e.Key] = Map(e.Value, map, depth + 1);
                return copy;
            }
            if (t.IsValueType)
            {
                foreach (FieldInfo f in t.GetFields(Fields)) if (!f.IsStatic) f.SetValue(v, Map(f.GetValue(v), map, depth + 1));
                return v;
            }
            if (IsSerializableClass(t))
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        static bool IsSerializableClass(Type t)
            => t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
               && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
               && (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(Type.EmptyTypes) != null;

        // What the serialiser gives a new component: no null strings, lists, arrays or serializable
        // class fields.
        internal static void FillDefaults(object o, int depth = 0)
        {
            if (depth > 7) return;
            for (Type t = o.GetType(); t != null && t.Assembly != Engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Copied(f, false)) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(o);
                    if (v == null)
                    {
                        if (ft == typeof(string)) f.SetValue(o, "");
                        else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                        else if (IsSerializableClass(ft))
                        {
                            object n = Activator.CreateInstance(ft, true);
                            FillDefaults(n, depth + 1);
                            f.SetValue(o, n);
                        }
                    }
                    else if (ft.IsValueType && !ft.IsPrimitive && !ft.IsEnum && ft.Assembly != Engine)
                    {
                        FillDefaults(v, depth + 1);
                        f.SetValue(o, v);
                    }
                }
        }
    }
}
