using UnityEngine;
using NormeRio.Localization;
using TMPro;

public class SpeechBubble : MonoBehaviour
{
    public TextMeshProUGUI text;

    private string phrase;
    private VisitData visit;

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
