/*
 * Opens the character bios overlay and shows a "new" marker stored in the save, which
 * OnNewCharacterBioAvailable sets and clicking clears.
 */
using UnityEngine;

public class CharacterBiosButton : ButtonClickHandler
{
    [SerializeField] GameObject newIcon = null;

    [SerializeField] GameObject characterBios = null;

    [SerializeField] AnimationGroup onNewAnims = null;
    
    void Awake()
    {
        UpdateNewIcon();
    }

    void Start()
    {
        // The button stays hidden until the save has encountered at least one character.
        gameObject.SetActive(PlayerData.currentSave.HasEncounteredAnyCharacter());
    }

    protected override void OnClick()
    {
        characterBios.SetActive(true);
        
        // The flag is cleared when the bios are opened, so the marker shows only until the player
        // looks.
        PlayerData.currentSave.hasNewCharacterInBios = false;
        UpdateNewIcon();
    }

    public void OnNewCharacterBioAvailable()
    {
        PlayerData.currentSave.hasNewCharacterInBios = true;
        UpdateNewIcon();
        onNewAnims.AnimateIn();
        
        SoundManager.PlaySingle( SoundManager.Instance.sfx.characterBio_NewEntry, 0.5f );
    }

    void UpdateNewIcon()
    {
        newIcon.SetActive(PlayerData.currentSave.hasNewCharacterInBios);
    }
}
