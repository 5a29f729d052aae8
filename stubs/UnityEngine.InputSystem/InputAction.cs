// Stand-in for Unity Input System: actions with bindings, phases and started/performed/canceled callbacks.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    /// <summary>A binding path such as "&lt;Gamepad&gt;/rightShoulder", with its control-scheme groups and interactions.</summary>
    public struct InputBinding
    {
        public string path { get; set; }
        public string interactions { get; set; }
        public string groups { get; set; }

        /// <summary>
        /// Only the plain form "&lt;Layout&gt;/controlName" matches here. Unity also resolves child
        /// paths such as "&lt;Gamepad&gt;/leftStick/x", wildcards and usages, which never match in
        /// this stub.
        /// </summary>
        internal bool Matches(InputControl control)
        {
            if (string.IsNullOrEmpty(path)) return false;
            int slash = path.IndexOf('/');
            if (slash < 0) return false;
            string layout = path.Substring(0, slash).Trim('<', '>');
            return string.Equals(path.Substring(slash + 1), control.name, StringComparison.OrdinalIgnoreCase)
                && control.device.IsLayout(layout);
        }

        internal bool InGroup(string group)
        {
            if (group == null) return true;
            return groups != null && Array.IndexOf(groups.Split(';'), group) >= 0;
        }
    }

    /// <summary>
    /// An action: reacts to its bound controls while enabled. The host can also call Perform(value) and Cancel().
    /// Buttons: started+performed on press, canceled on release ("Press(behavior=1)": started on press, performed on release).
    /// Values: started+performed when actuated, performed on each change, canceled back at zero. PassThrough: performed on each change.
    /// </summary>
    public sealed class InputAction
    {
        public struct CallbackContext
        {
            readonly InputAction m_Action;
            readonly InputActionPhase m_Phase;
            internal CallbackContext(InputAction action, InputActionPhase phase) { m_Action = action; m_Phase = phase; }
            public InputAction action => m_Action;
            public InputActionPhase phase => m_Phase;
            public InputControl control => m_Action.activeControl;
            public bool started => m_Phase == InputActionPhase.Started;
            public bool performed => m_Phase == InputActionPhase.Performed;
            public bool canceled => m_Phase == InputActionPhase.Canceled;
            public TValue ReadValue<TValue>() where TValue : struct => m_Action.ReadValue<TValue>();
        }

        /// <summary>
        /// Only this exact interaction string is recognized. Unity parses interaction lists, so
        /// spaced forms, extra parameters, and interactions such as Hold or Tap all act as the
        /// default behaviour here.
        /// </summary>
        const string ReleaseOnly = "Press(behavior=1)";
        readonly List<InputBinding> m_Bindings = new List<InputBinding>();
        object m_Value;

        public string name { get; }
        public InputActionType type { get; }
        public string interactions { get; }
        public InputActionMap actionMap { get; internal set; }
        public InputActionPhase phase { get; private set; }
        public bool enabled => phase != InputActionPhase.Disabled;
        public InputControl activeControl { get; private set; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null, string interactions = null)
        {
            this.name = name;
            this.type = type;
            this.interactions = interactions;
            if (binding != null) AddBinding(binding);
        }

        public void AddBinding(string path, string interactions = null, string groups = null)
        {
            m_Bindings.Add(new InputBinding { path = path, interactions = interactions ?? this.interactions, groups = groups });
        }

        public void Enable()
        {
            if (enabled) return;
            phase = InputActionPhase.Waiting;
            InputSystem.s_EnabledActions.Add(this);
        }

        public void Disable()
        {
            if (!enabled) return;
            Cancel();
            phase = InputActionPhase.Disabled;
            InputSystem.s_EnabledActions.Remove(this);
        }

        /// <summary>
        /// A stored value of another type gives default here, while Unity throws instead.
        /// </summary>
        public TValue ReadValue<TValue>() where TValue : struct => m_Value is TValue v ? v : default(TValue);

        /// <summary>
        /// Host: the action happens with this value. A Button is tapped (started, performed, canceled); a Value is started
        /// if waiting and performed, and stays in progress until Cancel(); a PassThrough is performed. Ignored while disabled.
        /// </summary>
        public bool Perform<TValue>(TValue value) where TValue : struct
        {
            if (!enabled) return false;
            activeControl = BoundControl();
            m_Value = value;
            if (phase == InputActionPhase.Waiting && type != InputActionType.PassThrough) Raise(InputActionPhase.Started, started);
            Raise(InputActionPhase.Performed, performed);
            if (type != InputActionType.Button) return true;
            if (interactions == ReleaseOnly) phase = InputActionPhase.Waiting;
            else Cancel();
            return true;
        }

        public bool Perform() => Perform(1f);

        /// <summary>Host: ends an action in progress (canceled), as letting go of a stick would.</summary>
        public void Cancel()
        {
            if (phase != InputActionPhase.Started && phase != InputActionPhase.Performed) return;
            m_Value = null;
            Raise(InputActionPhase.Canceled, canceled);
            phase = InputActionPhase.Waiting;
        }

        internal void OnControlChanged(InputControl control)
        {
            string group = actionMap?.asset?.bindingGroup;
            // The first matching binding decides, and the changed control alone drives the phase.
            // Unity's conflict resolution keeps the action going while another bound control stays
            // actuated, whereas here releasing one control cancels the action.
            int index = m_Bindings.FindIndex(b => b.Matches(control) && b.InGroup(group));
            if (index < 0) return;
            object value = control is ButtonControl button ? button.ReadValue() : control is Vector2Control v2 ? (object)v2.ReadValue() : null;
            bool releaseOnly = m_Bindings[index].interactions == ReleaseOnly;
            activeControl = control;
            if (type == InputActionType.PassThrough)
            {
                m_Value = value;
                Raise(InputActionPhase.Performed, performed);
            }
            else if (IsActuated(value))
            {
                m_Value = value;
                if (phase == InputActionPhase.Waiting)
                {
                    Raise(InputActionPhase.Started, started);
                    if (!releaseOnly) Raise(InputActionPhase.Performed, performed);
                }
                else if (type == InputActionType.Value) Raise(InputActionPhase.Performed, performed);
            }
            else if (releaseOnly && phase == InputActionPhase.Started)
            {
                Raise(InputActionPhase.Performed, performed);
                phase = InputActionPhase.Waiting;
            }
            else Cancel();
        }

        static bool IsActuated(object value)
        {
            if (value is float f) return f >= 0.5f;
            if (value is Vector2 v) return v.x != 0f || v.y != 0f;
            return false;
        }

        InputControl BoundControl()
        {
            string group = actionMap?.asset?.bindingGroup;
            foreach (InputBinding b in m_Bindings)
            {
                InputControl c = b.InGroup(group) ? InputSystem.FindControl(b) : null;
                if (c != null) return c;
            }
            foreach (InputBinding b in m_Bindings)
            {
                InputControl c = InputSystem.FindControl(b);
                if (c != null) return c;
            }
            return activeControl;
        }

        void Raise(InputActionPhase newPhase, Action<CallbackContext> handlers)
        {
            phase = newPhase;
            handlers?.Invoke(new CallbackContext(this, newPhase));
        }

        public override string ToString() => (actionMap != null ? actionMap.name + "/" : "") + name;
    }
}
