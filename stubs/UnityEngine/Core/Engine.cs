// Stand-in for UnityEngine: the frame loop that the host drives (Step/Run/Reset) in place of the player loop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static bool inFrame, atEndOfFrame;
        internal static int deferDepth;
        internal static readonly List<ScriptableObject> deferredAssets = new List<ScriptableObject>();

        /// <summary>Raised once per frame after Time is advanced and before the Updates; a handler that throws is logged and the frame goes on, as with an Update.</summary>
        public static event Action Tick;
        /// <summary>Raised by Reset, so that plug-ins drop their own pending work.</summary>
        public static event Action Resetting;

        /// <summary>Runs one frame: Time, Tick, Start, FixedUpdate, Update, coroutines, LateUpdate, scene loading, end of frame.</summary>
        public static void Step(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                if (Tick != null)
                    foreach (Action tick in Tick.GetInvocationList())
                    {
                        try { tick(); }
                        catch (Exception e) { Debug.LogException(e); }
                    }
                behaviours.RemoveAll(b => b.destroyed);
                MonoBehaviour[] live = behaviours.ToArray();
                foreach (MonoBehaviour mb in live)
                    if (!mb.started && mb.running && !mb.destroyed) mb.CallStart();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try { Broadcast(live, "FixedUpdate"); }
                    finally { Time.inFixedStep = false; }
                }
                Broadcast(live, "Update");
                RunCoroutines(false);
                Broadcast(live, "LateUpdate");
                SceneManager.AdvanceLoads();
                atEndOfFrame = true;
                RunCoroutines(true);
                ProcessDestroys();
            }
            finally
            {
                inFrame = false;
                atEndOfFrame = false;
            }
            SceneManager.RunQueuedLoads();
        }

        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++) Step(dt);
        }

        /// <summary>Destroys every object (the scene's first, then the kept ones), drops coroutines and pending work, and sets time back to zero.</summary>
        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (bool kept in new[] { false, true })
                foreach (GameObject go in objects.ToArray())
                    if (Object.Alive(go) && go.transform.parent == null && (go.scene.name == SceneManager.dontDestroyScene.name) == kept) Object.DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            ScriptableObject.live.Clear();
            deferredAssets.Clear();
            deferDepth = 0;
            Time.Reset();
            SceneManager.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
        }

        private static void Broadcast(MonoBehaviour[] live, string message)
        {
            foreach (MonoBehaviour mb in live)
                if (mb.started && mb.running && !mb.destroyed) mb.Send(message, null);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.Ready(endOfFrame)) co.Advance();
            coroutines.RemoveAll(c => c.done);
        }

        private static void ProcessDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                Object target = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                Object.DestroyNow(target);
            }
        }
    }
}
