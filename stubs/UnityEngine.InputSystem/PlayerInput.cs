// Stand-in for Unity Input System: the PlayerInput component (control schemes, automatic switching, onControlsChanged) and its InputUser.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Users;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Owns an action asset for one player. Picks the first control scheme whose devices exist; unless
    /// neverAutoSwitchControlSchemes, a device of another scheme used by the player switches to that scheme and raises
    /// onControlsChanged. The asset then only answers to bindings of the current scheme.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        static readonly List<PlayerInput> s_Active = new List<PlayerInput>();

        InputActionAsset m_Actions;
        string m_Scheme;
        [NonSerialized] readonly InputUser m_User = new InputUser();

        public string defaultControlScheme;
        public string defaultActionMap;
        public bool neverAutoSwitchControlSchemes;

        public event Action<PlayerInput> onControlsChanged;

        public InputActionAsset actions
        {
            get => m_Actions;
            set
            {
                m_Actions = value;
                m_Scheme = null;
                PickScheme();
            }
        }

        public string currentControlScheme
        {
            get
            {
                if (m_Scheme == null) PickScheme();
                return m_Scheme;
            }
        }

        public InputUser user => m_User;
        public IReadOnlyList<InputDevice> devices => m_User.pairedDevices;

        public void ActivateInput()
        {
            if (m_Actions != null && !string.IsNullOrEmpty(defaultActionMap)) m_Actions.FindActionMap(defaultActionMap, true).Enable();
        }

        /// <summary>
        /// An unknown scheme name or a missing asset gives false here; Unity's method with this
        /// signature returns nothing and throws ArgumentException for an unknown scheme.
        /// </summary>
        public bool SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices)
        {
            if (m_Actions == null) return false;
            foreach (InputControlScheme scheme in m_Actions.controlSchemes)
            {
                if (scheme.name != controlScheme) continue;
                bool changed = m_Scheme != scheme.name;
                Apply(scheme, devices);
                if (changed) onControlsChanged?.Invoke(this);
                return true;
            }
            return false;
        }

        void OnEnable()
        {
            if (!s_Active.Contains(this)) s_Active.Add(this);
            if (m_Scheme == null) PickScheme();
            ActivateInput();
        }

        void OnDisable() => s_Active.Remove(this);

        void PickScheme()
        {
            if (m_Actions == null) return;
            foreach (InputControlScheme scheme in m_Actions.controlSchemes)
            {
                if (!string.IsNullOrEmpty(defaultControlScheme) && scheme.name != defaultControlScheme) continue;
                InputDevice[] found = DevicesFor(scheme, null);
                if (Array.IndexOf(found, null) < 0) { Apply(scheme, found); return; }
            }
        }

        static InputDevice[] DevicesFor(InputControlScheme scheme, InputDevice used)
        {
            InputDevice[] found = new InputDevice[scheme.deviceLayouts.Count];
            for (int i = 0; i < found.Length; i++)
            {
                if (used != null && used.IsLayout(scheme.deviceLayouts[i])) { found[i] = used; continue; }
                for (int d = InputSystem.devices.Count - 1; d >= 0 && found[i] == null; d--)
                    if (InputSystem.devices[d].IsLayout(scheme.deviceLayouts[i])) found[i] = InputSystem.devices[d];
            }
            return found;
        }

        void Apply(InputControlScheme scheme, InputDevice[] devices)
        {
            m_Scheme = scheme.name;
            m_Actions.bindingGroup = scheme.bindingGroup;
            m_User.m_Paired.Clear();
            foreach (InputDevice d in devices) if (d != null) InputUser.PerformPairingWithDevice(d, m_User);
        }

        internal static void OnDeviceUsed(InputDevice device)
        {
            // Every active PlayerInput can switch schemes here; in Unity, automatic switching
            // happens only while a single PlayerInput is active.
            foreach (PlayerInput p in s_Active.ToArray())
            {
                if (p.neverAutoSwitchControlSchemes || p.m_Actions == null || p.m_User.m_Paired.Contains(device)) continue;
                foreach (InputControlScheme scheme in p.m_Actions.controlSchemes)
                {
                    if (!scheme.SupportsDevice(device)) continue;
                    if (scheme.name != p.m_Scheme)
                    {
                        p.Apply(scheme, DevicesFor(scheme, device));
                        p.onControlsChanged?.Invoke(p);
                    }
                    break;
                }
            }
        }
    }
}

namespace UnityEngine.InputSystem.Users
{
    /// <summary>A player's set of paired devices.</summary>
    public class InputUser
    {
        internal readonly List<InputDevice> m_Paired = new List<InputDevice>();
        public IReadOnlyList<InputDevice> pairedDevices => m_Paired;

        public static InputUser PerformPairingWithDevice(InputDevice device, InputUser user = null)
        {
            if (user == null) user = new InputUser();
            if (!user.m_Paired.Contains(device)) user.m_Paired.Add(device);
            return user;
        }
    }
}
