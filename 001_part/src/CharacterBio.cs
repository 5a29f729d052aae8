/*
 * Shows one character's portrait, name, role and bio with a flip transition. LoadCharacter stores
 * the data and index, and AnimateOut then plays the entry animations out and rotates the portrait
 * edge-on. When that rotation completes, AnimateIn fills in the texts and sprite and tweens back
 * to the rest pose.
 */
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterBio : MonoBehaviour {

    float animTime = 0.5f;
    public AllCharacterVisits allVisits;
    public Sprite charLocked;
    public Image image_Character;
    public TextMeshProUGUI text_Name;
    public TextMeshProUGUI text_Bio;
    public TextMeshProUGUI text_Role;
    public Scrollbar scrollbar;

    public EntryAnimBase[] entryAnims;

    CharacterData charData;
    /// <summary>
    /// Index into the character list. CharacterBioContainer reads it for shoulder-button
    /// navigation.
    /// </summary>
    public int currentCharIndex { get; private set; }


    void Awake() {
        text_Name.text = "";
        text_Bio.text = "";
        text_Role.text = "";
        image_Character.sprite = charLocked;
    }
    public void LoadCharacter(int i, CharacterData charData) {
        this.charData = charData;
        currentCharIndex = i;
        AnimateOut();
    }

    void AnimateOut() {
        for (int i = 0; i < entryAnims.Length; i++) {
            entryAnims[i].AnimateOut();
        }
        float scale = 1.1f;

        LeanTween.scale(image_Character.gameObject, new Vector3(scale, scale, scale), animTime * 0.5f).setEase(LeanTweenType.easeInCubic);

        // AnimateIn runs only when this rotation completes, so the text and sprite change while
        // the portrait is turned 90 degrees on Y.
        LeanTween.rotate(image_Character.gameObject, new Vector3(-8, 90, 2), animTime * 0.5f).setOnComplete(AnimateIn);
    }

    void AnimateIn() {
        for (int i = 0; i < entryAnims.Length; i++) {
            entryAnims[i].AnimateIn();
        }

        text_Role.text = LocalizationService.GetPhraseTranslation(charData.phrase_role);
        text_Name.text = charData.fullName;
        // The bio text is the translated bio followed by the character's chat log from
        // AllCharacterVisits.
        text_Bio.text = LocalizationService.GetPhraseTranslation(charData.phrase_bio) + allVisits.GetChatLog(charData);
        scrollbar.value = 1;
        image_Character.sprite = charData.bioImage;


        LeanTween.scale(image_Character.gameObject, new Vector3(1, 1, 1), animTime * 0.5f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.rotate(image_Character.gameObject, new Vector3(0, 0, 0), animTime * 0.5f);

    }
}
