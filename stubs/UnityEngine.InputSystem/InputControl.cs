// Stand-in for Unity Input System: controls (buttons, sticks, pointer positions) that hold their state per frame.
using System.Text;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        public string name { get; internal set; }
        public string displayName { get; internal set; }
        public InputDevice device { get; internal set; }

        /// <summary>
        /// Display names here come from splitting the control name at capitals, so "leftStick"
        /// gives "Left Stick"; the real Input System takes them from the device layout.
        /// </summary>
        internal static string DisplayNameOf(string controlName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in controlName)
            {
                if (sb.Length == 0) sb.Append(char.ToUpperInvariant(ch));
                else { if (char.IsUpper(ch)) sb.Append(' '); sb.Append(ch); }
            }
            return sb.ToString();
        }
    }

    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        internal TValue m_Value;
        /// <summary>
        /// The value is a plain field that Write sets directly, whereas the real Input System reads
        /// controls from the device's state memory.
        /// </summary>
        public virtual TValue ReadValue() => m_Value;

        internal virtual void Write(TValue value, bool byPlayer)
        {
            m_Value = value;
            InputSystem.OnControlChanged(this, byPlayer);
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    /// <summary>A button; Press/Release are for the host and count as the player's input.</summary>
    public class ButtonControl : InputControl<float>
    {
        int m_PressedIn = -1, m_ReleasedIn = -1;
        public bool isPressed => m_Value >= 0.5f;
        public bool wasPressedThisFrame => m_PressedIn == InputSystem.updateCount;
        public bool IsPressed() => isPressed;

        public void Press() => Write(1f, true);
        public void Release() => Write(0f, true);

        internal override void Write(float value, bool byPlayer)
        {
            bool was = isPressed;
            m_Value = value;
            if (isPressed && !was) m_PressedIn = InputSystem.changeStamp;
            if (!isPressed && was) m_ReleasedIn = InputSystem.changeStamp;
            InputSystem.OnControlChanged(this, byPlayer);
        }
    }

    public class KeyControl : ButtonControl { }

    /// <summary>A 2D value (stick, pointer position). Delta and scroll controls read zero again from the frame after they were set.</summary>
    public class Vector2Control : InputControl<Vector2>
    {
        internal bool resetsEachFrame;
        int m_SetIn = -1;

        public override Vector2 ReadValue() => resetsEachFrame && m_SetIn < InputSystem.updateCount ? new Vector2(0f, 0f) : m_Value;

        public void Set(Vector2 value) => Write(value, true);

        internal override void Write(Vector2 value, bool byPlayer)
        {
            m_SetIn = InputSystem.changeStamp;
            base.Write(value, byPlayer);
        }
    }
}
