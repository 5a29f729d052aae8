using System;
using System.Collections;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

namespace Example
{
    /// <summary>What a scene file holds: objects, their components and the values of serialized fields, set by name.</summary>
    public static class SceneKit
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>Adds (or takes the existing) component as a scene load would: serialized fields get Unity's defaults, then the name/value pairs.</summary>
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            T c = go.GetComponent<T>();
            if (c == null) c = go.AddComponent<T>();
            Defaults(c, 0);
            Set(c, fields);
            return c;
        }

        public static T Add<T>(string name, GameObject parent, params object[] fields) where T : Component
        {
            return Add<T>(Obj(name, parent), fields);
        }

        /// <summary>A prefab: an object under the scene's inactive "Prefabs" root, so it never wakes; Instantiate makes active copies.</summary>
        public static GameObject Prefab(string name)
        {
            if (prefabs == null)
            {
                prefabs = Obj("Prefabs", null, false);
                UnityEngine.Object.MarkAsPrefab(prefabs);
            }
            return Obj(name, prefabs);
        }

        static GameObject prefabs;

        public static T Asset<T>(string name, params object[] fields) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            Defaults(asset, 0);
            Set(asset, fields);
            return asset;
        }

        /// <summary>Sets fields by name (public or [SerializeField] private, in base classes too): "field", value, "field", value...</summary>
        public static void Set(object target, params object[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                FieldInfo f = Field(target.GetType(), (string)pairs[i]);
                if (f == null) throw new MissingFieldException(target.GetType().Name, (string)pairs[i]);
                f.SetValue(target, Convert(pairs[i + 1], f.FieldType));
            }
        }

        public static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Declared);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>Lists become arrays or List&lt;T&gt; of the field's element type; "Table/key" becomes a LocalizedString.</summary>
        public static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is string s && type == typeof(LocalizedString)) return Loc(s);
            if (value is IList list)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                Array array = Array.CreateInstance(element, list.Count);
                for (int i = 0; i < list.Count; i++) array.SetValue(Convert(list[i], element), i);
                if (type.IsArray) return array;
                IList typed = (IList)Activator.CreateInstance(type);
                foreach (object o in array) typed.Add(o);
                return typed;
            }
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type);
        }

        /// <summary>Unity's deserializer leaves no serialized field null: empty arrays, lists and strings, new serializable objects.</summary>
        public static void Defaults(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.GetValue(target) != null) continue;
                    object value = DefaultOf(f.FieldType, depth);
                    if (value != null) f.SetValue(target, value);
                }
        }

        static object DefaultOf(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) return Activator.CreateInstance(type);
            if (depth > 6 || !type.IsClass || type.IsAbstract || !type.IsSerializable || typeof(UnityEngine.Object).IsAssignableFrom(type)
                || typeof(Delegate).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            object o = Activator.CreateInstance(type);
            Defaults(o, depth + 1);
            return o;
        }

        public static LocalizedString Loc(string tableAndKey)
        {
            int slash = tableAndKey.IndexOf('/');
            return new LocalizedString(tableAndKey.Substring(0, slash), tableAndKey.Substring(slash + 1));
        }

        /// <summary>A static label's text in the selected locale (what the scene's string-localizing component shows).</summary>
        public static string L(string tableAndKey)
        {
            return Loc(tableAndKey).GetLocalizedString();
        }

        public static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
        {
            TextMeshProUGUI t = Add<TextMeshProUGUI>(name, parent);
            t.text = text;
            return t;
        }

        /// <summary>A UI button (Image, Button) with a text label child.</summary>
        public static GameObject Button(string name, GameObject parent, string label)
        {
            GameObject go = Obj(name, parent);
            Add<Image>(go);
            Add<Button>(go);
            Text("Label", go, label);
            return go;
        }
    }
}
