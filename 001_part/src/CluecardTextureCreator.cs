using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Renders the front of an older clue card, its picture and clue text, into a texture through a
/// camera that is switched on only for the render.
/// </summary>
public class CluecardTextureCreator : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private RenderTexture renderTexture;
    [SerializeField] private Image image_Front;
    [SerializeField] private TextMeshProUGUI text_Clue;

    private void Awake()
    {
        cam.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call gives a texture of its own, so cards already dealt keep their faces.
    /// </summary>
    public Texture GetClueTexture(ClueData clueData)
    {
        image_Front.sprite = clueData.image_Front;
        text_Clue.text = LocalizationService.GetPhraseTranslation(clueData.phrase_clueText);

        cam.gameObject.SetActive(true);
        cam.targetTexture = renderTexture;
        cam.Render();
        cam.gameObject.SetActive(false);

        return renderTexture.ToTexture2D();
    }
}
