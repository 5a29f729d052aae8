/*
 * Fades text in letter by letter. FadeIn wraps every character in its own colour tag at alpha 0.
 * Each frame, Update steps the characters whose start time has passed, with starts staggered 0.02
 * seconds apart, and rebuilds the text. It raises onFaded once when the total time is reached.
 */
using UnityEngine;
using TMPro;

public class CharWithAlpha
{
    public char character;
    public float alpha;
    public float fadeTime = 0.3f;

    public CharWithAlpha(char character)
    {
        this.character = character;
    }

    public void Step()
    {
        // Alpha reaches 1 after fadeTime seconds, 0.3 by default, and keeps growing beyond 1.
        alpha += Time.deltaTime / fadeTime;
    }

    public string GetString()
    {
        // Lerp clamps alpha to 0 to 1, so the byte tops out at 255. For example, alpha 0.5 gives
        // 127, written as 7F after the fixed colour.
        int alphaVal = (int)(Mathf.Lerp(0f, 1f, alpha) * 255);
        return "<color=#5B3D1C" + string.Format("{0:X2}", alphaVal) + ">" + character + "</color>";
    }
}

public class TextFadeIn : MonoBehaviour
{
    public delegate void OnFaded();
    public event OnFaded onFaded;

    private TextMeshProUGUI textBox;
    private CharWithAlpha[] characters;
    private bool isFading;
    private float letterTimeGap = 0.02f;
    private float totalTime;
    private float totalTimeElapsed;

    private void Awake()
    {
        textBox = GetComponent<TextMeshProUGUI>();
    }

    public void FadeIn()
    {
        isFading = true;
        totalTimeElapsed = 0f;

        string text = textBox.text;

        characters = new CharWithAlpha[text.Length];
        string newString = "";

        for (int i = 0; i < text.Length; i++)
        {
            characters[i] = new CharWithAlpha(text[i]);
            characters[i].alpha = 0f;
            newString += characters[i].GetString();
        }

        // For example, 50 characters give 50 × 0.02 + 0.3 = 1.3 seconds, long enough for the last
        // letter to finish.
        totalTime = (text.Length * letterTimeGap) + characters[0].fadeTime;

        textBox.text = newString;
    }

    private void Update()
    {
        if (isFading)
        {
            totalTimeElapsed += Time.deltaTime;

            string updatedText = "";

            for (int i = 0; i < characters.Length; i++)
            {
                // Character i starts fading 0.02 × i seconds after FadeIn.
                if (totalTimeElapsed >= (letterTimeGap * i))
                {
                    characters[i].Step();
                }
                updatedText += characters[i].GetString();
            }

            textBox.text = updatedText;

            if (totalTimeElapsed >= totalTime)
            {
                isFading = false;

                if (onFaded != null)
                {
                    onFaded();
                }
            }
        }
    }
}
