// Stand-in for Unity Input System low level: writing control and device state directly (not counted as the player's input).
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem.LowLevel
{
    public enum MouseButton { Left, Right }

    public struct MouseState
    {
        public Vector2 position;
        public Vector2 delta;
        public Vector2 scroll;
        public ushort buttons;

        /// <summary>Returns a copy with the button set or cleared; this state is left as it is.</summary>
        public MouseState WithButton(MouseButton button, bool state = true)
        {
            MouseState copy = this;
            ushort bit = (ushort)(1 << (int)button);
            copy.buttons = state ? (ushort)(copy.buttons | bit) : (ushort)(copy.buttons & ~bit);
            return copy;
        }

        internal bool IsSet(MouseButton button) => (buttons & (1 << (int)button)) != 0;
    }

    public static class InputState
    {
        public static void Change<TValue>(InputControl<TValue> control, TValue value) where TValue : struct => control.Write(value, false);

        public static void Change(Mouse mouse, MouseState state)
        {
            mouse.position.Write(state.position, false);
            mouse.delta.Write(state.delta, false);
            mouse.scroll.Write(state.scroll, false);
            mouse.leftButton.Write(state.IsSet(MouseButton.Left) ? 1f : 0f, false);
            mouse.rightButton.Write(state.IsSet(MouseButton.Right) ? 1f : 0f, false);
        }
    }
}
