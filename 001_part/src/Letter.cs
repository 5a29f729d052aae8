/*
 * Assembles a letter page from item data and renders it to a texture for the shelf. Init places
 * each content element into the container in order: titles, body text, captions and images. It
 * then schedules FinishLetter, which gives every body text the same font size, namely the smallest
 * size that auto-sizing picks for any of them. That equalisation runs again whenever the locale
 * changes or simplified fonts are toggled. The texture's size comes from the paper sprite's
 * texture dimensions.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class Letter : MonoBehaviour
{
    [SerializeField] private TextLayout titlePrefab;
    [SerializeField] private TextLayout textPrefab;
    [SerializeField] private TextLayout imageCaptionPrefab;
    [SerializeField] private ImageLayout imagePrefab;
    [SerializeField] private Image image_Paper;
    [SerializeField] private RectTransform container;
    [SerializeField] private RawImage image_OnShelf;
    [SerializeField] private PageTextureCreator textureCreator;

    /// <summary>
    /// The elements are walked in order by AddNextContent, using currentContentIndex as the cursor.
    /// </summary>
    private LetterContent[] letterContent;
    /// <summary>
    /// The cursor starts at -1 because AddNextContent increments before reading, so the first
    /// element read is index 0.
    /// </summary>
    private int currentContentIndex = -1;
    private bool initialised;
    /// <summary>
    /// Only elements of type Text are collected here, so titles and captions keep their own sizes
    /// during equalisation.
    /// </summary>
    private List<TextLayout> textElements;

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

    private void OnLocaleChanged(Locale newLocale)
    {
        StartCoroutine(FinishLetter());
    }


    private void OnSimplifiedFontsToggled(bool isOn)
    {
        StartCoroutine(FinishLetter());
    }

    public RenderTexture Init(LetterItemData itemData)
    {
        // A second Init call does nothing and returns null, so callers must keep the texture
        // returned by the first call.
        if (initialised)
            return null;

        textElements = new List<TextLayout>();

        image_Paper.sprite = itemData.paper;
        letterContent = itemData.letterContent;
        // Adding content is recursive: each Add*Content method calls AddNextContent again, so the
        // recursion depth equals the number of content elements. It ends when the index passes the
        // array length, which starts FinishLetter.
        AddNextContent();

        initialised = true;

        RenderTexture renderTexture = GetTexture();

        image_OnShelf.texture = renderTexture;
        image_OnShelf.SetNativeSize();
        return renderTexture;
    }

    private void AddNextContent()
    {
        currentContentIndex++;
        if (currentContentIndex < letterContent.Length)
        {
            LetterContent content = letterContent[currentContentIndex];
            // An element that is neither LetterText nor LetterImage is skipped without advancing
            // the cursor. No further content is added for that letter, and FinishLetter is not
            // started from here.
            if (content is LetterText)
                AddTextContent(content as LetterText);
            else if (content is LetterImage)
                AddImageContent(content as LetterImage);
        }
        else
        {
            StartCoroutine(FinishLetter());
        }
    }

    private void AddTextContent(LetterText letterText)
    {
        TextLayout prefab;

        if (letterText.textType == LetterTextType.Title)
            prefab = titlePrefab;
        else if (letterText.textType == LetterTextType.Caption)
            prefab = imageCaptionPrefab;
        else
            prefab = textPrefab;

        TextLayout textLayout = Instantiate(prefab, container);
        textLayout.SetText(letterText.text.GetLocalizedString());

        if (letterText.textType == LetterTextType.Text)
            textElements.Add(textLayout);

        AddNextContent();
    }

    private void AddImageContent(LetterImage letterImage)
    {
        ImageLayout imageLayout = Instantiate(imagePrefab, container);
        imageLayout.SetImage(letterImage.sprite);

        AddNextContent();
    }

    private IEnumerator FinishLetter()
    {
        // Waiting until the end of the frame lets the newly created layouts receive their sizes
        // before fonts are measured.
        yield return new WaitForEndOfFrame();

        LayoutRebuilder.ForceRebuildLayoutImmediate(container);

        // Find the smallest common font size
        float smallestFontSize = int.MaxValue;

        for (int i = 0; i < textElements.Count; i++)
        {
            TextMeshProUGUI text = textElements[i].text;
            // Auto-sizing is enabled only long enough for ForceMeshUpdate to compute the size that
            // fits, then disabled so the fixed size set below is kept.
            text.enableAutoSizing = true;
            text.ForceMeshUpdate();
            float fontSize = text.fontSize;
            // For example, fitted sizes of 24, 18 and 20 give 18 for all three texts. With no body
            // texts, nothing changes.
            if (fontSize < smallestFontSize)
                smallestFontSize = fontSize;
            text.enableAutoSizing = false;
        }

        // Set the fontsize of all texts to that
        for (int i = 0; i < textElements.Count; i++)
        {
            textElements[i].text.fontSize = smallestFontSize;
        }
    }

    public RenderTexture GetTexture()
    {
        return textureCreator.CreateRenderTexture(textureCreator.gameObject, image_Paper.sprite.texture.width, image_Paper.sprite.texture.height);
    }
}
