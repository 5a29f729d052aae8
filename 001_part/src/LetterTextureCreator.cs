/*
 * Renders letters to images on demand. The capture camera stays disabled except during one manual
 * render, for which one of two letter templates is switched on and filled with the letter's text,
 * paper and sketch. The result is read back from the render texture as a Texture2D, and
 * GetLetterSprite wraps it in a sprite.
 */
using UnityEngine;

public class LetterTextureCreator : MonoBehaviour
{
    public RenderTexture renderTexture;
    public Camera cam;

    public LetterTemplate letterTemplate;
    public LetterTemplate letterTemplate_BryersClue;

    void Awake()
    {
        cam.gameObject.SetActive(false);
    }

    public Sprite GetLetterSprite(LetterData letterData)
    {
        Texture2D texture = GetLetterTexture(letterData);

        // Pivot at the centre, 100 pixels per world unit.
        return Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);
    }

    public Texture2D GetLetterTexture(LetterData letterData)
    {
        cam.gameObject.SetActive(true);

        if (letterData.isBryersClue)
        {
            letterTemplate.gameObject.SetActive(false);
            letterTemplate_BryersClue.gameObject.SetActive(true);

            letterTemplate_BryersClue.UpdateDisplay(letterData.phrase_letterText, letterData.paper, letterData.sketch);
        }
        else
        {
            letterTemplate.gameObject.SetActive(true);
            letterTemplate_BryersClue.gameObject.SetActive(false);

            letterTemplate.UpdateDisplay(letterData.phrase_letterText, letterData.paper, letterData.sketch);
        }
        

        cam.Render();

        cam.gameObject.SetActive(false);

        return renderTexture.ToTexture2D();
    }
}
