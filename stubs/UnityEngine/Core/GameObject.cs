// Stand-in for UnityEngine: GameObject, a named holder of components in the transform hierarchy.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfState = true;
        internal Scene sceneState;
        private Transform transformRef;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            tag = "Untagged";
            transformRef = rect ? new RectTransform() : new Transform();
            transformRef.owner = this;
            components.Add(transformRef);
            sceneState = SceneManager.GetActiveScene();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return transformRef; } }
        public GameObject gameObject { get { return this; } }
        public Scene scene { get { return sceneState; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag being set
        /// is not defined in the tag manager.
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// Any int is stored as the layer here, while Unity accepts only layers 0 to 31 and reports
        /// an error for others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfState; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformRef; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfState) return false;
                return !destroyed;
            }
        }

        /// <summary>
        /// An undefined tag just gives false in this stub, while Unity reports an error for a tag
        /// that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfState == value) return;
            activeSelfState = value;
            RefreshActivation();
        }

        internal void RefreshActivation(bool deep = true)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && Alive(mb)) mb.Refresh();
            }
            if (deep) foreach (Transform child in transformRef.children.ToArray()) child.gameObject.RefreshActivation();
        }

        internal void SetSceneRecursive(Scene s)
        {
            sceneState = s;
            foreach (Transform child in transformRef.children) child.gameObject.SetSceneRecursive(s);
        }

        internal void ReplaceTransform(RectTransform rt)
        {
            rt.owner = this;
            Transform parent = transformRef.parent;
            if (parent != null) parent.children[parent.children.IndexOf(transformRef)] = rt;
            rt.parentRef = parent;
            rt.CopyLocalFrom(transformRef);
            foreach (Transform child in transformRef.children) { child.parentRef = rt; rt.children.Add(child); }
            transformRef.children.Clear();
            transformRef.destroyed = true;
            components[0] = rt;
            transformRef = rt;
        }

        internal Component AddComponentRaw(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(transformRef is RectTransform)) ReplaceTransform(new RectTransform());
                return transformRef;
            }
            Component c = (Component)CreateRaw(type);
            c.owner = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Engine.behaviours.Add(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = AddComponentRaw(componentType);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.Refresh();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (Alive(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformRef; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                object c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)c;
            }
            return default(T);
        }

        private void Collect<T>(List<T> list, bool deep, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (Alive(c) && c is T) list.Add((T)(object)c);
            if (!deep) return;
            foreach (Transform child in transformRef.children) child.gameObject.Collect(list, true, includeInactive);
        }

        internal void DestroyTree()
        {
            List<GameObject> tree = new List<GameObject>();
            Gather(tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour) ((MonoBehaviour)c).Shutdown();
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour) ((MonoBehaviour)c).FinishDestroy();
            Transform parent = transformRef.parent;
            if (parent != null) parent.children.Remove(transformRef);
            transformRef.parentRef = null;
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                Engine.objects.Remove(go);
            }
        }

        private void Gather(List<GameObject> tree)
        {
            tree.Add(this);
            foreach (Transform child in transformRef.children) child.gameObject.Gather(tree);
        }
    }
}
