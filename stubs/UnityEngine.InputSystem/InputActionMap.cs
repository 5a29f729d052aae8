// Stand-in for Unity Input System: action maps, action assets with control schemes, and references to actions.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public sealed class InputActionMap
    {
        readonly List<InputAction> m_Actions = new List<InputAction>();

        public InputActionMap(string name = null) { this.name = name; }

        public string name { get; }
        public InputActionAsset asset { get; internal set; }
        public IReadOnlyList<InputAction> actions => m_Actions;
        public bool enabled => m_Actions.Exists(a => a.enabled);

        /// <summary>
        /// Duplicate action names are not checked here; Unity's AddAction throws
        /// InvalidOperationException for a name already in the map, while here both actions are
        /// kept and FindAction returns the one added first.
        /// </summary>
        public InputAction AddAction(string name, InputActionType type = InputActionType.Value, string binding = null, string interactions = null, string groups = null)
        {
            InputAction action = new InputAction(name, type, null, interactions) { actionMap = this };
            if (binding != null) action.AddBinding(binding, groups: groups);
            m_Actions.Add(action);
            return action;
        }

        /// <summary>
        /// Matches by action name only, ignoring case; unlike Unity, an action ID string finds
        /// nothing here.
        /// </summary>
        public InputAction FindAction(string actionName, bool throwIfNotFound = false)
        {
            InputAction action = m_Actions.Find(a => string.Equals(a.name, actionName, StringComparison.OrdinalIgnoreCase));
            if (action == null && throwIfNotFound) throw new ArgumentException("No action '" + actionName + "' in map '" + name + "'", nameof(actionName));
            return action;
        }

        public void Enable() { foreach (InputAction a in m_Actions) a.Enable(); }
        public void Disable() { foreach (InputAction a in m_Actions) a.Disable(); }
    }

    /// <summary>A control scheme: its name (also its binding group) and the device layouts it needs.</summary>
    public struct InputControlScheme
    {
        public InputControlScheme(string name, string[] deviceLayouts) { this.name = name; this.deviceLayouts = deviceLayouts; }
        public string name { get; }
        public string bindingGroup => name;
        public IReadOnlyList<string> deviceLayouts { get; }

        public bool SupportsDevice(InputDevice device)
        {
            foreach (string layout in deviceLayouts) if (device.IsLayout(layout)) return true;
            return false;
        }
    }

    public class InputActionAsset : ScriptableObject
    {
        readonly List<InputActionMap> m_Maps = new List<InputActionMap>();
        readonly List<InputControlScheme> m_Schemes = new List<InputControlScheme>();

        /// <summary>Binding group of the current control scheme (set by PlayerInput); null lets every binding through.</summary>
        internal string bindingGroup;

        public IReadOnlyList<InputControlScheme> controlSchemes => m_Schemes;

        /// <summary>
        /// Duplicate map names are accepted here, unlike Unity's AddActionMap, which throws
        /// InvalidOperationException.
        /// </summary>
        public InputActionMap AddActionMap(string name)
        {
            InputActionMap map = new InputActionMap(name) { asset = this };
            m_Maps.Add(map);
            return map;
        }

        /// <summary>Adds a scheme needing the given device layouts, e.g. ("Keyboard&amp;Mouse", "&lt;Keyboard&gt;", "&lt;Mouse&gt;").</summary>
        public void AddControlScheme(string name, params string[] requiredDevices)
        {
            m_Schemes.Add(new InputControlScheme(name, Array.ConvertAll(requiredDevices, d => d.Trim('<', '>'))));
        }

        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false)
        {
            InputActionMap map = m_Maps.Find(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase));
            if (map == null && throwIfNotFound) throw new ArgumentException("No action map '" + nameOrId + "' in '" + name + "'", nameof(nameOrId));
            return map;
        }

        /// <summary>Finds "Map/Action" or, by action name alone, the first such action in map order.</summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            InputAction action = null;
            int slash = actionNameOrId.IndexOf('/');
            if (slash >= 0) action = FindActionMap(actionNameOrId.Substring(0, slash))?.FindAction(actionNameOrId.Substring(slash + 1));
            else foreach (InputActionMap m in m_Maps) if ((action = m.FindAction(actionNameOrId)) != null) break;
            if (action == null && throwIfNotFound) throw new ArgumentException("No action '" + actionNameOrId + "' in '" + name + "'", nameof(actionNameOrId));
            return action;
        }

        public InputAction this[string actionNameOrId]
        {
            get
            {
                InputAction action = FindAction(actionNameOrId);
                if (action == null) throw new KeyNotFoundException("Cannot find action '" + actionNameOrId + "' in '" + name + "'");
                return action;
            }
        }

        public void Enable() { foreach (InputActionMap m in m_Maps) m.Enable(); }
        public void Disable() { foreach (InputActionMap m in m_Maps) m.Disable(); }
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action)
        {
            // A null action still yields a reference here, with a null name; Unity's Create
            // returns null for a null action.
            InputActionReference reference = CreateInstance<InputActionReference>();
            reference.action = action;
            reference.name = action == null ? null : action.ToString();
            return reference;
        }
    }
}
