// Stand-in for UnityEngine: ScriptableObject, a data asset made with CreateInstance (Awake and OnEnable run as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> live = new List<ScriptableObject>();

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.Register();
            return so;
        }

        internal void Register()
        {
            live.Add(this);
            if (Engine.deferDepth > 0) Engine.deferredAssets.Add(this);
            else Wake();
        }

        internal void Wake()
        {
            MonoBehaviour.SendMessageTo(this, "Awake", null);
            MonoBehaviour.SendMessageTo(this, "OnEnable", null);
        }
    }
}
