// Stand-in for Spine.Unity: the inspector attributes that pick names from skeleton data; they do nothing here.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Each attribute ignores its constructor arguments, unlike Spine's, which keep them as public
    /// fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : PropertyAttribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSkin : PropertyAttribute
    {
        public SpineSkin(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool defaultAsEmptyString = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : PropertyAttribute
    {
        public SpineBone(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }
}
