// Stand-in for UnityEngine: MonoBehaviour, whose messages (Awake, OnEnable, Start, Update...) are called by name, and its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal bool awoken, started, running;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!Alive(owner) || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this) co.done = true;
        }

        /// <summary>Brings the lifecycle in line with the object's state: Awake once active, then OnEnable/OnDisable.</summary>
        internal void Refresh()
        {
            if (destroyed || !Alive(owner) || Engine.deferDepth > 0) return;
            bool active = owner.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake", null);
                if (destroyed) return;
                active = owner.activeInHierarchy;
            }
            bool on = active && enabledState;
            if (on && !running)
            {
                running = true;
                Send("OnEnable", null);
            }
            else if (!on && running)
            {
                running = false;
                Send("OnDisable", null);
            }
            if (!active) StopAllCoroutines();
        }

        internal void Shutdown()
        {
            StopAllCoroutines();
            if (!running) return;
            running = false;
            Send("OnDisable", null);
        }

        internal void FinishDestroy()
        {
            if (destroyed) return;
            if (awoken) Send("OnDestroy", null);
            destroyed = true;
        }

        internal void CallStart()
        {
            started = true;
            object result = Send("Start", null);
            IEnumerator routine = result as IEnumerator;
            if (routine != null && Alive(this)) StartCoroutine(routine);
        }

        internal object Send(string message, object arg)
        {
            return SendMessageTo(this, message, arg);
        }

        internal static object SendMessageTo(object target, string message, object arg)
        {
            MethodInfo m = FindMessage(target.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static bool HasMessage(Type type, string message) { return FindMessage(type, message) != null; }

        private static MethodInfo FindMessage(Type type, string message)
        {
            Dictionary<string, MethodInfo> methods;
            if (!messageCache.TryGetValue(type, out methods)) messageCache[type] = methods = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (methods.TryGetValue(message, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == message && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
            methods[message] = found;
            return found;
        }
    }
}
