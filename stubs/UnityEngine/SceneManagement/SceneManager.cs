// Stand-in for UnityEngine.SceneManagement: scenes are built by code that the host registers per scene name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(string name) : this() { this.name = name; }

        public string name { get; private set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        private static Scene activeScene;
        internal static readonly Scene dontDestroyScene = new Scene("DontDestroyOnLoad");

        /// <summary>Raised after a scene's builder has run.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host API: the code that creates a scene's objects. As in a scene load, Awake/OnEnable (of objects and of
        /// ScriptableObjects made meanwhile) run after it returns, so it can fill fields first.</summary>
        public static void RegisterBuilder(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static Scene GetActiveScene() { return activeScene; }

        /// <summary>Loads at once outside a frame; inside a frame, at its end (as Unity does on the next frame).</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName)) return;
            if (Engine.inFrame) loads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, null));
            else Load(sceneName);
        }

        /// <summary>Progress rises over three frames to 0.9; the scene is built at the end of the next frame and isDone is set.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            if (Known(sceneName)) loads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        private static bool Known(string sceneName)
        {
            if (builders.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        internal static void AdvanceLoads()
        {
            foreach (KeyValuePair<string, AsyncOperation> l in loads)
                if (l.Value != null && l.Value.progress < 0.9f) l.Value.progress = Math.Min(0.9f, l.Value.progress + 0.3f);
        }

        internal static void RunQueuedLoads()
        {
            foreach (KeyValuePair<string, AsyncOperation> l in loads.ToArray())
            {
                if (l.Value != null && (l.Value.progress < 0.9f || l.Value.isDone)) continue;
                loads.Remove(l);
                Load(l.Key);
                if (l.Value != null) { l.Value.progress = 1f; l.Value.isDone = true; }
            }
        }

        private static void Load(string sceneName)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (Object.Alive(go) && go.transform.parent == null && go.scene.name != dontDestroyScene.name) Object.DestroyNow(go);
            activeScene = new Scene(sceneName);
            Debug.Log("Scene loaded: " + sceneName);
            HashSet<GameObject> before = new HashSet<GameObject>(Engine.objects);
            Engine.deferDepth++;
            try { builders[sceneName](); }
            finally { Engine.deferDepth--; }
            ScriptableObject[] assets = Engine.deferredAssets.ToArray();
            Engine.deferredAssets.Clear();
            foreach (ScriptableObject so in assets) so.Wake();
            foreach (GameObject go in Engine.objects.ToArray())
                if (!before.Contains(go) && Object.Alive(go)) go.RefreshActivation(false);
            if (sceneLoaded != null) sceneLoaded(activeScene, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            loads.Clear();
            activeScene = default(Scene);
        }
    }
}
