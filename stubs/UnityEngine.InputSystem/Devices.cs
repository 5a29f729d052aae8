// Stand-in for Unity Input System: the devices (mouse, keyboard, gamepad, touchscreen) with their controls and `current` device.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.LowLevel;

namespace UnityEngine.InputSystem
{
    public abstract class InputDevice : InputControl
    {
        internal readonly List<InputControl> controls = new List<InputControl>();
        public bool added { get; internal set; }

        protected InputDevice()
        {
            device = this;
            name = GetType().Name;
            displayName = name;
        }

        internal T Add<T>(string controlName, string display = null) where T : InputControl, new()
        {
            T control = new T { name = controlName, displayName = display ?? DisplayNameOf(controlName), device = this };
            controls.Add(control);
            return control;
        }

        /// <summary>The device's control of that name (e.g. "buttonSouth", "leftStick"), or null.</summary>
        public InputControl TryGetChildControl(string path) => controls.Find(c => string.Equals(c.name, path, StringComparison.OrdinalIgnoreCase));

        /// <summary>True if the device is of the layout (type name) given, e.g. "Mouse" or "Gamepad".</summary>
        internal bool IsLayout(string layout)
        {
            for (Type t = GetType(); t != typeof(InputDevice); t = t.BaseType)
                if (string.Equals(t.Name, layout, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        public virtual void MakeCurrent() { }
        internal virtual void OnRemoved() { }
        internal virtual void MakeCurrentIfNone() { }
    }

    public class Mouse : InputDevice
    {
        static Mouse s_Current;
        public static Mouse current { get { InputSystem.Init(); return s_Current; } }

        public Vector2Control position { get; }
        public Vector2Control delta { get; }
        public Vector2Control scroll { get; }
        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }

        public Mouse()
        {
            position = Add<Vector2Control>("position");
            delta = Add<Vector2Control>("delta");
            delta.resetsEachFrame = true;
            scroll = Add<Vector2Control>("scroll");
            scroll.resetsEachFrame = true;
            leftButton = Add<ButtonControl>("leftButton");
            rightButton = Add<ButtonControl>("rightButton");
        }

        /// <summary>Moves the pointer without it counting as the player's input.</summary>
        public void WarpCursorPosition(Vector2 position) => InputState.Change(this.position, position);

        public void CopyState(out MouseState state)
        {
            state = new MouseState { position = position.m_Value, delta = delta.ReadValue(), scroll = scroll.ReadValue() };
            state = state.WithButton(MouseButton.Left, leftButton.isPressed).WithButton(MouseButton.Right, rightButton.isPressed);
        }

        public override void MakeCurrent() => s_Current = this;
        internal override void OnRemoved() { if (s_Current == this) s_Current = null; }
        internal override void MakeCurrentIfNone() { if (s_Current == null) s_Current = this; }
    }

    /// <summary>
    /// Only these keys exist, and their numbers differ from Unity's Key enum: there Tab is 3, while
    /// here Escape is 3. Keys kept as integers therefore do not carry over.
    /// </summary>
    public enum Key { None, Space, Enter, Escape, Backspace, Q, E, Digit1, Digit2, Digit3, Digit4 }

    public class Keyboard : InputDevice
    {
        static Keyboard s_Current;
        public static Keyboard current { get { InputSystem.Init(); return s_Current; } }

        readonly Dictionary<Key, KeyControl> m_Keys = new Dictionary<Key, KeyControl>();
        public KeyControl this[Key key] => m_Keys[key];
        /// <summary>A character typed on the keyboard (InputSystem.QueueTextEvent).</summary>
        public event Action<char> onTextInput;
        internal void OnTextInput(char character) => onTextInput?.Invoke(character);
        public KeyControl shiftKey { get; }

        public Keyboard()
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                if (key == Key.None) continue;
                string n = key.ToString();
                n = n.StartsWith("Digit") ? n.Substring(5) : char.ToLowerInvariant(n[0]) + n.Substring(1);
                m_Keys[key] = Add<KeyControl>(n);
            }
            shiftKey = Add<KeyControl>("shift");
        }

        public override void MakeCurrent() => s_Current = this;
        internal override void OnRemoved() { if (s_Current == this) s_Current = null; }
        internal override void MakeCurrentIfNone() { if (s_Current == null) s_Current = this; }
    }

    public class Gamepad : InputDevice
    {
        static Gamepad s_Current;
        public static Gamepad current { get { InputSystem.Init(); return s_Current; } }

        public ButtonControl buttonSouth { get; }
        public ButtonControl buttonEast { get; }
        public ButtonControl buttonNorth { get; }
        public ButtonControl leftShoulder { get; }
        public ButtonControl rightShoulder { get; }
        public ButtonControl leftTrigger { get; }
        public ButtonControl startButton { get; }
        public Vector2Control leftStick { get; }
        public Vector2Control rightStick { get; }

        public Gamepad()
        {
            buttonSouth = Add<ButtonControl>("buttonSouth");
            buttonEast = Add<ButtonControl>("buttonEast");
            buttonNorth = Add<ButtonControl>("buttonNorth");
            leftShoulder = Add<ButtonControl>("leftShoulder");
            rightShoulder = Add<ButtonControl>("rightShoulder");
            leftTrigger = Add<ButtonControl>("leftTrigger");
            startButton = Add<ButtonControl>("start");
            leftStick = Add<Vector2Control>("leftStick");
            rightStick = Add<Vector2Control>("rightStick");
        }

        public override void MakeCurrent() => s_Current = this;
        internal override void OnRemoved() { if (s_Current == this) s_Current = null; }
        internal override void MakeCurrentIfNone() { if (s_Current == null) s_Current = this; }
    }

    /// <summary>A touchscreen; the host begins, moves and ends touches by id. `position` and `press` follow the first touch.</summary>
    public class Touchscreen : InputDevice
    {
        static Touchscreen s_Current;
        public static Touchscreen current { get { InputSystem.Init(); return s_Current; } }

        internal readonly List<KeyValuePair<int, Vector2>> touches = new List<KeyValuePair<int, Vector2>>();
        public Vector2Control position { get; }
        public ButtonControl press { get; }

        public Touchscreen()
        {
            position = Add<Vector2Control>("position");
            press = Add<ButtonControl>("press");
        }

        /// <summary>
        /// Unity's Touchscreen has no such method and takes touches as state events. Here a
        /// repeated touchId is added again, and MoveTouch and EndTouch act only on its first entry.
        /// </summary>
        public void BeginTouch(int touchId, Vector2 screenPosition)
        {
            touches.Add(new KeyValuePair<int, Vector2>(touchId, screenPosition));
            if (touches.Count == 1) { position.Set(screenPosition); press.Press(); }
        }

        public void MoveTouch(int touchId, Vector2 screenPosition)
        {
            int i = touches.FindIndex(t => t.Key == touchId);
            if (i < 0) return;
            touches[i] = new KeyValuePair<int, Vector2>(touchId, screenPosition);
            if (i == 0) position.Set(screenPosition);
        }

        public void EndTouch(int touchId)
        {
            int i = touches.FindIndex(t => t.Key == touchId);
            if (i < 0) return;
            touches.RemoveAt(i);
            if (touches.Count == 0) press.Release();
            else if (i == 0) position.Set(touches[0].Value);
        }

        public override void MakeCurrent() => s_Current = this;
        internal override void OnRemoved() { if (s_Current == this) s_Current = null; }
        internal override void MakeCurrentIfNone() { if (s_Current == null) s_Current = this; }
    }
}

namespace UnityEngine.InputSystem.DualShock
{
    /// <summary>A PlayStation pad; it is also the current Gamepad.</summary>
    public class DualShockGamepad : Gamepad { }
}
