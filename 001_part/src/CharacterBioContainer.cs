/*
 * Rebuilds the bio buttons each time it is enabled and chooses which bio to show first. Gamepad
 * shoulder buttons then step between unlocked characters. Button i matches characters[i], so
 * indices in bioButtons line up with CharacterBio.currentCharIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class CharacterBioContainer : MonoBehaviour {

    public AllCharacterVisits allVisits;
    public CharacterVisitHandler charactervisitHandler;
    public CharacterBio charBio;
    public GameObject charBioPrefab;
    public CharacterData[] characters;
    List<CharacterBioButton> bioButtons = null;

    public GameObject LRButtons;

    void OnEnable() {
        bioButtons = new List<CharacterBioButton>();

        // Old buttons are cleared first. Unity's Destroy takes effect at the end of the frame, so
        // the loop still visits every child.
        foreach (Transform t in transform) {
            Destroy(t.gameObject);
        }

        int count = 0;
        
        for (int i = 0; i < characters.Length; i++) {
            CharacterBioButton newButton = Instantiate(charBioPrefab, transform).GetComponent<CharacterBioButton>();
            newButton.Init(i, charBio, characters[i]);

            bioButtons.Add(newButton);

            if (newButton.IsUnlocked()) {
                count++;
            }
        }

        // With fewer than two unlocked characters there is nothing to step between, so the arrow
        // buttons are hidden.
        if (count < 2) {
            LRButtons.SetActive(false);
        }



        // The current visitor is preferred when unlocked and visited; its index is found by
        // reference and stays 0 if it is absent. Otherwise the first unlocked character is loaded,
        // and if none qualifies no bio is loaded.
        if (charactervisitHandler.currentCharacter != null 
            && charactervisitHandler.currentCharacter.unlocked 
            && allVisits.CharacterHasVisitedAtLeastOnce(charactervisitHandler.currentCharacter)) {

            int index = 0;

            for (int i = 0; i < characters.Length; i++) {
                if (characters[i] == charactervisitHandler.currentCharacter) {
                    index = i;
                    break;
                }
            }



            charBio.LoadCharacter(index, charactervisitHandler.currentCharacter);
            return;
        }


        for (int i = 0; i < characters.Length; i++) {
            if (characters[i].unlocked && allVisits.CharacterHasVisitedAtLeastOnce(characters[i])) {
                charBio.LoadCharacter(i, characters[i]);
                break;
            }
        }
    }


    void Update() {
        if (Gamepad.current != null) {
            if (Gamepad.current.rightShoulder.wasPressedThisFrame) {
                MoveRight();
            } else if (Gamepad.current.leftShoulder.wasPressedThisFrame) {
                MoveLeft();
            }
        }
    }

    /// <summary>
    /// Goes through the button's OnClick, so the selection effects play and currentCharIndex
    /// updates. At either end of the list nothing happens.
    /// </summary>
    void MoveRight() {

        for (int i = charBio.currentCharIndex + 1; i < bioButtons.Count; i++) {
            if (bioButtons[i].IsUnlocked()) {
                bioButtons[i].OnClick();
                return;
            }
        }

    }
    void MoveLeft() {

        for (int i = charBio.currentCharIndex - 1; i >= 0; i--) {
            if (bioButtons[i].IsUnlocked()) {
                bioButtons[i].OnClick();
                return;
            }
        }
    }
}
