/*
 * Holds one prologue text block. ShowText sets the text, and StartDisappearingText stops the
 * typewriter and starts it disappearing. Once the typewriter reports the text has disappeared, the
 * object is destroyed two seconds later.
 */
using TMPro;
using Febucci.UI;
using Febucci.UI.Core;
using UnityEngine;

public class PrologueText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TypewriterByCharacter typewriter;

    private void OnEnable()
    {
        typewriter.onTextDisappeared.AddListener(OnTextDisappeared);
    }
    
    private void OnDisable()
    {
        typewriter.onTextDisappeared.RemoveListener(OnTextDisappeared);
    }

    public void ShowText(string str)
    {
        text.text = str;
    }

    public void StartDisappearingText()
    {
        // Showing is stopped before disappearing starts.
        typewriter.StopShowingText();
        typewriter.StartDisappearingText();
    }

    private void OnTextDisappeared()
    {
        LeanTween.delayedCall(2, () => Destroy(gameObject));
    }
}
