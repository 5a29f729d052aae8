/*
 * Ending panel showing one character, with the name, a portrait set up with skin, eye and emotion
 * options, and a line of dialogue.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EndingCharacterLayout : MonoBehaviour
{
    // Set in inspector
    [SerializeField] CharacterAnimationHandler character;

    [SerializeField] TextMeshProUGUI text_CharacterName;
    [SerializeField] TextMeshProUGUI text_Dialogue;
    [SerializeField] AnimationGroup anims;  // Fade-in

    public void SetCharacter(CharacterData characterData, bool hasBlackEyes, CharacterSkin characterSkin, Emotion emotion)
    {
        text_CharacterName.text = characterData.fullName;

        character.SetCharacter(characterData, hasBlackEyes, characterSkin);
        character.SetEmotion(emotion);
    }

    public void SetDialogue(string text)
    {
        text_Dialogue.text = text;
    }

    void Start()
    {
        // Fades in on start with no completion callback.
        anims.AnimateIn(null, false);
    }
}
