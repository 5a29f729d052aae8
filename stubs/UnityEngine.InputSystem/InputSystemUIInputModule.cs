// Stand-in for Unity Input System UI: the UI input module and the actions it reads (pointer events come from the EventSystem host calls).
using UnityEngine.EventSystems;

namespace UnityEngine.InputSystem.UI
{
    /// <summary>Holds the UI actions (UI/Point, UI/Click) of its actions asset; without one it makes its own default asset.</summary>
    public class InputSystemUIInputModule : BaseInputModule
    {
        InputActionAsset m_ActionsAsset;
        InputActionReference m_Point, m_LeftClick;

        public InputActionAsset actionsAsset
        {
            get { EnsureActions(); return m_ActionsAsset; }
            set
            {
                m_ActionsAsset = value;
                m_Point = Reference("UI/Point");
                m_LeftClick = Reference("UI/Click");
            }
        }

        public InputActionReference point { get { EnsureActions(); return m_Point; } set => m_Point = value; }
        public InputActionReference leftClick { get { EnsureActions(); return m_LeftClick; } set => m_LeftClick = value; }

        InputActionReference Reference(string path)
        {
            InputAction action = m_ActionsAsset?.FindAction(path);
            return action == null ? null : InputActionReference.Create(action);
        }

        void EnsureActions()
        {
            if (m_ActionsAsset != null || m_Point != null || m_LeftClick != null) return;
            InputActionAsset asset = ScriptableObject.CreateInstance<InputActionAsset>();
            asset.name = "DefaultInputActions";
            InputActionMap ui = asset.AddActionMap("UI");
            ui.AddAction("Point", InputActionType.PassThrough, "<Mouse>/position");
            ui.AddAction("Click", InputActionType.Button, "<Mouse>/leftButton");
            actionsAsset = asset;
        }
    }
}
