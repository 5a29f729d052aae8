// Stand-in for Unity Input System: the device list, the per-frame input update and the routing of control changes to actions.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public enum InputActionType { Value, Button, PassThrough }

    /// <summary>Holds the devices (a Mouse and a Keyboard from the start) and advances input once per frame on Engine.Tick.</summary>
    public static class InputSystem
    {
        static readonly List<InputDevice> s_Devices = new List<InputDevice>();
        internal static readonly List<InputAction> s_EnabledActions = new List<InputAction>();

        /// <summary>Number of input updates (frames) so far.</summary>
        internal static int updateCount;

        /// <summary>The update in which a change made now is seen: this frame's while a frame runs, else the next frame's.</summary>
        internal static int changeStamp => Engine.inFrame ? updateCount : updateCount + 1;

        public static event Action onAfterUpdate;

        public static IReadOnlyList<InputDevice> devices => s_Devices;

        static InputSystem()
        {
            Engine.Tick += OnTick;
            AddDevice(new Mouse());
            AddDevice(new Keyboard());
        }

        internal static void Init() { }

        static void OnTick()
        {
            updateCount++;
            onAfterUpdate?.Invoke();
        }

        public static InputDevice AddDevice(string layout)
        {
            InputDevice device;
            if (layout.Contains("DualShock")) device = new DualShock.DualShockGamepad();
            else if (layout.Contains("Gamepad")) device = new Gamepad();
            else if (layout.Contains("Mouse")) device = new Mouse();
            else if (layout.Contains("Keyboard")) device = new Keyboard();
            else if (layout.Contains("Touchscreen")) device = new Touchscreen();
            else throw new ArgumentException("Cannot find layout '" + layout + "'", nameof(layout));
            device.name = layout;
            AddDevice(device);
            return device;
        }

        public static TDevice AddDevice<TDevice>() where TDevice : InputDevice, new()
        {
            TDevice device = new TDevice();
            AddDevice(device);
            return device;
        }

        public static void AddDevice(InputDevice device)
        {
            if (device.added) return;
            s_Devices.Add(device);
            device.added = true;
            device.MakeCurrent();
        }

        public static void RemoveDevice(InputDevice device)
        {
            if (!s_Devices.Remove(device)) return;
            device.added = false;
            device.OnRemoved();
            for (int i = s_Devices.Count - 1; i >= 0; i--) s_Devices[i].MakeCurrentIfNone();
        }

        /// <summary>Called on every control write; a write by the host counts as the player using the device.</summary>
        internal static void OnControlChanged(InputControl control, bool byPlayer)
        {
            if (!control.device.added) return;
            if (byPlayer)
            {
                control.device.MakeCurrent();
                PlayerInput.OnDeviceUsed(control.device);
            }
            foreach (InputAction action in s_EnabledActions.ToArray())
                if (action.enabled) action.OnControlChanged(control);
        }

        /// <summary>A character typed on the keyboard; it reaches onTextInput at once.</summary>
        public static void QueueTextEvent(InputDevice device, char character)
        {
            (device as Keyboard)?.OnTextInput(character);
        }

        internal static InputControl FindControl(InputBinding binding)
        {
            for (int i = s_Devices.Count - 1; i >= 0; i--)
                foreach (InputControl c in s_Devices[i].controls)
                    if (binding.Matches(c)) return c;
            return null;
        }
    }
}
