/*
 * Fills paired left and right text boxes from localized lines split at "//". It then sets every
 * box to the smallest size that TextMeshPro auto-sizing picks for any of them, so both halves of
 * the note share one size. It refills on a locale change and re-sizes when simplified fonts are
 * toggled.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class TornNoteTextHandler : MonoBehaviour
{
    [SerializeField] private LocalizedString[] textLines;
    [SerializeField] private TextMeshProUGUI[] textLines_Left;
    [SerializeField] private TextMeshProUGUI[] textLines_Right;


    private void OnEnable()
    {
        LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
        PlayerPrefManager.simplifiedFontsToggledEvent += OnSimplifiedFontsToggled;
    }

    private void OnDisable()
    {
        LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
        PlayerPrefManager.simplifiedFontsToggledEvent -= OnSimplifiedFontsToggled;
    }

    private void OnLocaleChanged(UnityEngine.Localization.Locale newLocale)
    {
        // Start loads the halves in the new language and then resizes them.
        Start();
    }

    private void OnSimplifiedFontsToggled(bool isOn)
    {
        StartCoroutine(SetTextToMinSize());
    }


    private void Start()
    {
        for (int i = 0; i < textLines.Length; i++)
        {
            string localStr = LocalizationHandler.GetLocalizedString(textLines[i]);
            // Each localized line needs a "//", or index 1 is out of range. "AB//CD" puts "AB" on
            // the left and "CD" on the right; pieces after a second separator are dropped. Both
            // text-box arrays must be at least as long as textLines.
            string[] leftAndRightStr = localStr.Split("//");
            textLines_Left[i].text = leftAndRightStr[0];
            textLines_Right[i].text = leftAndRightStr[1];
        }

        StartCoroutine(SetTextToMinSize());
    }

    private IEnumerator SetTextToMinSize()
    {
        
        // Waits for the end of the frame so the text set this frame is laid out before sizes are
        // measured.
        yield return new WaitForEndOfFrame();

        float leftMin = GetSmallestFontSize(textLines_Left);
        float rightMin = GetSmallestFontSize(textLines_Right);

        // Example: left boxes auto-size to 24 and 30 and the right box to 28, so every box is set
        // to 24.
        float min = Mathf.Min(leftMin, rightMin);

        for(int i = 0; i < textLines_Left.Length; i++)
        {
            textLines_Left[i].fontSize = min;
        }
        for(int i = 0; i < textLines_Right.Length; i++)
        {
            textLines_Right[i].fontSize = min;
        }
    }

    private float GetSmallestFontSize(TextMeshProUGUI[] textBoxes)
    {
        // Starts at int.MaxValue so the first box always replaces it. An empty array returns this
        // value, and Mathf.Min then takes the other side's size.
        float smallestFontSize = int.MaxValue;

        for (int i = 0; i < textBoxes.Length; i++)
        {
            TextMeshProUGUI tmp = textBoxes[i];

            // Auto-sizing is on only while measuring: ForceMeshUpdate makes it compute fontSize
            // now, and it is turned off again so the shared size set later stays fixed.
            tmp.enableAutoSizing = true;
            tmp.ForceMeshUpdate();
            float newFontSize = tmp.fontSize;

            if (newFontSize < smallestFontSize)
            {
                smallestFontSize = newFontSize;
            }

            tmp.enableAutoSizing = false;
        }

        return smallestFontSize;
    }
}
