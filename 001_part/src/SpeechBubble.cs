using UnityEngine;
using NormeRio.Localization;
using TMPro;

/// <summary>
/// One line of a character's speech in a bubble.
/// </summary>
public class SpeechBubble : MonoBehaviour
{
    /// <summary>
    /// A line stays up long enough to read at this pace, and never less than minDisplayTime.
    /// </summary>
    private const float charactersPerSecond = 12f;
    private const float minDisplayTime = 3f;

    public TextMeshProUGUI text;

    private string phrase;
    private VisitData visit;

    /// <summary>
    /// Shows the line and returns how many seconds it should stay before the next one.
    /// </summary>
    public float DisplaySpeech(string speech)
    {
        text.text = speech;
        SoundManager.PlaySingle(SoundManager.Instance.sfx.newSpeechBubble, 1f);
        return Mathf.Max(minDisplayTime, speech.Length / charactersPerSecond);
    }

    public void DisplaySpeech(string _phrase, VisitData _visit)
    {
        phrase = _phrase;
        visit = _visit;
        text.text = GetSpeech(phrase, visit);

        // The speech sound follows the overlap rule, so a second bubble within 10 frames is
        // silent.
        SoundManager.Instance.PlaySingle (SoundManager.Instance.sfx.newSpeechBubble, 1f);
    }

    private string GetSpeech(string phrase, VisitData visit)
    {
        string speech = LocalizationService.GetPhraseTranslation(phrase);

        // Only the first option's required plant fills the placeholder; the visit must have at
        // least one option.
        if (speech.Contains("<PlantName>"))
        {
            speech = speech.Replace("<PlantName>", visit.options[0].plantRequired.localisedPlantName);
        }

        return speech;
    }
}
