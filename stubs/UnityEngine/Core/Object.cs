// Stand-in for UnityEngine: Object, the base of engine objects (name, Instantiate, Destroy, find, destroyed == null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }
        /// <summary>The copy keeps the original's local position, rotation and scale under the new parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, t => { t.position = position; t.rotation = rotation; });
        }

        /// <summary>Destroys at the end of the frame (OnDisable, OnDestroy); till then the object is still alive.</summary>
        public static void Destroy(Object obj)
        {
            if (Alive(obj)) Engine.pendingDestroys.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!Alive(go)) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.SetSceneRecursive(SceneManagement.SceneManager.dontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in FindAll(typeof(T), false)) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in FindAll(typeof(T), includeInactive)) found.Add((T)o);
            return found.ToArray();
        }
        /// <summary>Host call: the hierarchy under this object stands for prefab assets, which the Find methods never return, as in Unity.</summary>
        public static void MarkAsPrefab(GameObject root) { prefabRoots.Add(root); }
        private static readonly HashSet<GameObject> prefabRoots = new HashSet<GameObject>();

        private static bool InPrefab(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (prefabRoots.Contains(t.gameObject)) return true;
            return false;
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!Alive(go) || !(includeInactive || go.activeInHierarchy) || InPrefab(go)) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                    if (Alive(c) && type.IsInstanceOfType(c)) yield return c;
            }
            foreach (ScriptableObject so in ScriptableObject.live.ToArray())
                if (Alive(so) && type.IsInstanceOfType(so)) yield return so;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Alive(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null) { go.DestroyTree(); return; }
            Component c = obj as Component;
            if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) { mb.Shutdown(); mb.FinishDestroy(); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
            ScriptableObject.live.Remove(obj as ScriptableObject);
        }

        private static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Material material) return new Material(material) { name = material.name + "(Clone)" };
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            ScriptableObject so = original as ScriptableObject;
            if (so != null)
            {
                ScriptableObject copy = (ScriptableObject)CreateRaw(so.GetType());
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                copy.Register();
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
                Behaviour b = p.Key as Behaviour;
                if (b != null) ((Behaviour)p.Value).enabledState = b.enabledState;
            }
            Transform t = root.transform;
            if (parent != null) { t.SetParentRaw(parent); root.SetSceneRecursive(parent.gameObject.scene); }
            if (place != null) place(t);
            else if (parent == null) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            root.RefreshActivation();
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            go.activeSelfState = src.activeSelfState;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocalFrom(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || !Alive(c)) continue;
                Component copy = go.AddComponentRaw(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(go.transform);
            return go;
        }

        internal static object CreateRaw(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        private static bool IsBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); !IsBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsCopied(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        private static bool IsCopied(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return f.FieldType.IsValueType || IsSerializable(f.FieldType);
            if (f.IsInitOnly) return false;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType);
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays of arrays pass this check here, so jagged arrays are copied, while Unity's
            // serializer skips jagged arrays and nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // Lists of lists pass this check here and are copied, while Unity's serializer skips
            // them.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return IsCustomSerializable(t);
        }

        private static bool IsCustomSerializable(Type t)
        {
            if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (t.Assembly == typeof(Object).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null field of a custom serializable class stays null in the copy, while Unity's
            // serializer gives such a field a new default instance.
            if (v == null) return null;
            object done;
            if (v is Object) return map.TryGetValue(v, out done) ? done : v;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            // Two fields that point to the same plain object still share one copy in the clone,
            // while Unity's serializer copies each such field separately by value.
            if (map.TryGetValue(v, out done)) return done;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object x in (IList)v) n.Add(CopyValue(x, map));
                return n;
            }
            if (!IsCustomSerializable(t) || typeof(Delegate).IsAssignableFrom(t)) return v;
            object copy = CreateRaw(t);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
