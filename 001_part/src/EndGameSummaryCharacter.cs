/*
 * Fills one end-of-game character card with localized status and summary text, a status icon
 * chosen from the summary's status, and the character's name and animated figure.
 * SetCharacterSummary is the only public entry point. It sets the texts and the icon first. It
 * then passes the character data, the black-eye flag and the skin from the summary to the private
 * helper, which writes the name and forwards the rest to the animation handler.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class EndGameSummaryCharacter : MonoBehaviour
{
    // --- STATUS ICONS --- //
    [SerializeField] private Sprite sprite_Status_Alive;
    [SerializeField] private Sprite sprite_Status_Deceased;
    [SerializeField] private Sprite sprite_Status_Insane;
    [SerializeField] private Sprite sprite_Status_Rescued;
    [SerializeField] private Sprite sprite_Status_Missing;
    [SerializeField] private Sprite sprite_Status_Cursed;

    [SerializeField] private Image image_Status;


    // --- CHARACTER --- //
    [SerializeField] private CharacterAnimationHandler character;


    // --- UI ELEMENTS --- //
    [SerializeField] private TextMeshProUGUI text_CharacterName;
    [SerializeField] private TextMeshProUGUI text_CharacterStatus;
    [SerializeField] private TextMeshProUGUI text_CharacterSummary;


    // --- PUBLIC METHODS --- //

    public void SetCharacterSummary(CharacterData characterData, TriggerDependentSummary summary)
    {
        text_CharacterStatus.text = LocalizationHandler.GetLocalizedString(summary.statusText);
        text_CharacterSummary.text = LocalizationHandler.GetLocalizedString(summary.summaryText);

        // If the status matches none of the six checked values, no branch runs and image_Status
        // keeps whatever sprite it already had.
        if (summary.status == CharacterStatus.Alive)
        {
            image_Status.sprite = sprite_Status_Alive;
        }
        else if (summary.status == CharacterStatus.Cursed)
        {
            image_Status.sprite = sprite_Status_Cursed;
        }
        else if (summary.status == CharacterStatus.Deceased)
        {
            image_Status.sprite = sprite_Status_Deceased;
        }
        else if (summary.status == CharacterStatus.Insane)
        {
            image_Status.sprite = sprite_Status_Insane;
        }
        else if (summary.status == CharacterStatus.Missing)
        {
            image_Status.sprite = sprite_Status_Missing;
        }
        else if (summary.status == CharacterStatus.Rescued)
        {
            image_Status.sprite = sprite_Status_Rescued;
        }

        SetCharacter(characterData, summary.hasBlackEyes, summary.GetCharacterSkin());
    }

    private void SetCharacter(CharacterData characterData, bool hasBlackEyes, CharacterSkin characterSkin)
    {
        // The name is shown exactly as stored in fullName and is not passed through localization,
        // unlike the status and summary texts.
        text_CharacterName.text = characterData.fullName;

        character.SetCharacter(characterData, hasBlackEyes, characterSkin);
    }
}
