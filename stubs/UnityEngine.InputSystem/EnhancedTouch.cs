// Stand-in for Unity Input System EnhancedTouch: the list of active touches on the touchscreens.
using System.Collections.Generic;

namespace UnityEngine.InputSystem.EnhancedTouch
{
    public static class EnhancedTouchSupport
    {
        public static bool enabled { get; private set; }
        public static void Enable() => enabled = true;
    }

    public struct Touch
    {
        public Vector2 screenPosition { get; private set; }

        /// <summary>The touches in progress on every touchscreen; empty while EnhancedTouchSupport is not enabled.</summary>
        public static IReadOnlyList<Touch> activeTouches
        {
            get
            {
                List<Touch> list = new List<Touch>();
                if (!EnhancedTouchSupport.enabled) return list;
                foreach (InputDevice device in InputSystem.devices)
                    if (device is Touchscreen screen)
                        foreach (KeyValuePair<int, Vector2> t in screen.touches) list.Add(new Touch { screenPosition = t.Value });
                return list;
            }
        }
    }
}
