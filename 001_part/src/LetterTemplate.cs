using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The letter layout that the older letter renderer photographs: paper, the letter's text, and a
/// sketch when it has one.
/// </summary>
public class LetterTemplate : MonoBehaviour
{
    [SerializeField] private Image image_Paper;
    [SerializeField] private TextMeshProUGUI text_Letter;
    [SerializeField] private Image image_Sketch;

    public void UpdateDisplay(string phrase_letterText, Sprite paper, Sprite sketch)
    {
        image_Paper.sprite = paper;
        text_Letter.text = LocalizationService.GetPhraseTranslation(phrase_letterText);

        image_Sketch.gameObject.SetActive(sketch != null);
        if (sketch != null)
        {
            image_Sketch.sprite = sketch;
            image_Sketch.SetNativeSize();
        }
    }
}
