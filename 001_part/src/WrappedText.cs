/*
 * Inserts line breaks into a TextMeshPro text so no character's top-right corner sits within a
 * fixed radius of a given centre point. SetText stores the centre and layout root, then the wrap
 * pass scans each character and rewrites the string, re-measuring after every change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WrappedText : MonoBehaviour
{
    private Transform holeCentre;
    private RectTransform scrollRectRT;

    [SerializeField] private TextMeshProUGUI text_FirstTextBox;

    private float holeRadius = 4.5f;

    public void SetText(string text, Transform _holeCentre, RectTransform _scrollRectRT)
    {
        holeCentre = _holeCentre;
        scrollRectRT = _scrollRectRT;

        WrapTextAroundImage(text);
    }

    private void WrapTextAroundImage(string text)
    {
        text_FirstTextBox.text = text;
        text_FirstTextBox.ForceMeshUpdate();

        // Settles the layout now so character positions are final before distances are measured.
        LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRectRT);

        text_FirstTextBox.ForceMeshUpdate();
        TMP_TextInfo textInfo = text_FirstTextBox.textInfo;

        int whitespaceIndex = -1;
        for (int i = 0; i < textInfo.characterCount; i++)
        {
            TMP_CharacterInfo c = textInfo.characterInfo[i];
            if (char.IsWhiteSpace(c.character))
            {
                whitespaceIndex = c.index;
            }

            // World-space distance on x and y only, since Vector2 drops z.
            if (Vector2.Distance(text_FirstTextBox.transform.TransformPoint(c.topRight), holeCentre.position) < holeRadius)
            {
                if (whitespaceIndex > 0)
                {
                    text = text.Remove(whitespaceIndex, 1);
                    text = text.Insert(whitespaceIndex, "\n");
                }
                else
                {
                    // With no whitespace found after index 0, the break goes before the current
                    // character and i skips past it.
                    text = text.Insert(i, "\n");
                    i++;
                }
                text_FirstTextBox.text = text;
                text_FirstTextBox.ForceMeshUpdate();
                textInfo = text_FirstTextBox.textInfo;
            }
        }
    }
}
