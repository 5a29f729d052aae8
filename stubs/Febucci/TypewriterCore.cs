// Stand-in for Febucci.UI (Text Animator): the typewriter reveals its TMP text a character at a time as frames pass, and hides it the same way on request.
using UnityEngine;
using UnityEngine.Events;
using TMPro;

namespace Febucci.UI.Core
{
    public abstract class TypewriterCore : MonoBehaviour
    {
        [SerializeField] private float waitForNormalChars = 0.03f;
        [SerializeField] private float disappearanceWaitTime = 0.015f;

        public UnityEvent onTextDisappeared = new UnityEvent();

        private TMP_Text textComponent;
        private string shownText;
        private int visible;
        private float timer;
        private bool showing;
        private bool disappearing;

        private TMP_Text TextComponent
        {
            get
            {
                if (textComponent == null)
                {
                    textComponent = GetComponent<TMP_Text>();
                }
                return textComponent;
            }
        }

        private int CharacterCount { get { return TextComponent.textInfo.characterCount; } }

        /// <summary>Stops revealing; characters shown so far stay shown.</summary>
        public void StopShowingText()
        {
            showing = false;
        }

        /// <summary>Hides the shown characters one by one; onTextDisappeared fires when none is left.</summary>
        public void StartDisappearingText()
        {
            showing = false;
            disappearing = true;
            if (TextComponent.text != shownText)
            {
                shownText = TextComponent.text;
                visible = 0;
            }
            visible = Mathf.Min(visible, CharacterCount);
            timer = 0f;
        }

        /// <summary>
        /// Any change of the TMP text here starts the reveal again from zero characters, one every
        /// waitForNormalChars seconds. Unlike Text Animator's typewriter, this stub has no skip,
        /// pause, per-character events or longer waits after punctuation.
        /// </summary>
        private void Update()
        {
            TMP_Text tmp = TextComponent;
            if (tmp == null)
            {
                return;
            }
            if (tmp.text != shownText)
            {
                shownText = tmp.text;
                showing = true;
                disappearing = false;
                visible = 0;
                timer = 0f;
                tmp.maxVisibleCharacters = 0;
            }
            if (showing)
            {
                timer += Time.deltaTime;
                while (timer >= waitForNormalChars && visible < CharacterCount)
                {
                    timer -= waitForNormalChars;
                    visible++;
                }
                tmp.maxVisibleCharacters = visible;
                if (visible >= CharacterCount)
                {
                    showing = false;
                }
            }
            else if (disappearing)
            {
                timer += Time.deltaTime;
                while (timer >= disappearanceWaitTime && visible > 0)
                {
                    timer -= disappearanceWaitTime;
                    visible--;
                }
                tmp.maxVisibleCharacters = visible;
                if (visible == 0)
                {
                    disappearing = false;
                    onTextDisappeared.Invoke();
                }
            }
        }
    }
}
