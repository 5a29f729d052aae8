// Stand-in for TMPro: TMP_InputField holds its text; setting it raises onValueChanged, losing selection while editing raises onEndEdit.
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [UnityEngine.SerializeField] private string m_Text = "";

        private bool editing;

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? "";
                if (m_Text == newText)
                {
                    return;
                }
                m_Text = newText;
                onValueChanged.Invoke(m_Text);
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            editing = isActiveAndEnabled && IsInteractable();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            if (editing)
            {
                editing = false;
                onEndEdit.Invoke(m_Text);
            }
        }
    }
}
