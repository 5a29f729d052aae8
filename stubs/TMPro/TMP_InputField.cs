// Stand-in for TMPro: TMP_InputField holds its text; setting it raises onValueChanged. Selected, it takes the characters typed on the keyboard, Backspace drops the last one; Enter or losing selection ends the edit with onEndEdit.
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Typed characters and Backspace act only at the end of the text, with no caret, text
    /// selection or character limit, and there is no onSubmit, unlike TextMesh Pro's input field.
    /// </summary>
    public class TMP_InputField : Selectable
    {
        [UnityEngine.SerializeField] private string m_Text = "";

        private Keyboard keyboard;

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
            if (keyboard == null && isActiveAndEnabled && IsInteractable())
            {
                keyboard = Keyboard.current;
                keyboard.onTextInput += OnTextInput;
            }
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            EndEdit();
        }

        private void Update()
        {
            if (keyboard != null && keyboard[Key.Enter].wasPressedThisFrame)
            {
                EndEdit();
            }
            else if (keyboard != null && keyboard[Key.Backspace].wasPressedThisFrame && m_Text.Length > 0)
            {
                // Backspace removes one character only on the frame the key goes down, so holding
                // it does not repeat.
                text = m_Text.Substring(0, m_Text.Length - 1);
            }
        }

        private void OnDisable()
        {
            StopTyping();
        }

        private void StopTyping()
        {
            if (keyboard != null)
            {
                keyboard.onTextInput -= OnTextInput;
                keyboard = null;
            }
        }

        private void OnTextInput(char character)
        {
            text = m_Text + character;
        }

        private void EndEdit()
        {
            if (keyboard != null)
            {
                StopTyping();
                onEndEdit.Invoke(m_Text);
            }
        }
    }
}
