/*
 * Runs the character bios overlay. Start builds one BioCard per configured character and
 * deactivates the object. Each later enable flips the cards of encountered characters, selects
 * one, and raises onEnterBios. Selecting a card, by click or shoulder buttons, swaps the
 * background images, sets the character in the animation handler, and fills the role, name, bio
 * and chat log after a short delay. The back button animates the overlay out, raises onExitBios
 * and deactivates the object when the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Localization;

using System.Collections.Generic;

using TMPro;

public class CharacterBios : MonoBehaviour
{
    [SerializeField] GameObject topSection = null;
    [SerializeField] GameObject textSection = null;

    [SerializeField] DynamicUIButton button_Back = null;
    
    [SerializeField] AnimationGroup entryAnims = null;

    [SerializeField] BioCard prefab_BioCard = null;
    [SerializeField] RectTransform cardContainer = null;
    [SerializeField] CharacterData[] characters = null;
    
    [SerializeField] CharacterAnimationHandler characterAnimationHandler = null;

    [SerializeField] TextMeshProUGUI text_Role = null;
    [SerializeField] TextMeshProUGUI text_CharacterName = null;
    [SerializeField] TextMeshProUGUI text_CharacterBio = null;

    [SerializeField] ChatLog chatLog = null;

    [SerializeField] Image image_Icon = null;
    [SerializeField] Image image_TopBackground = null;
    [SerializeField] Image image_TopBackground_New = null;
    [SerializeField] Image image_MainBackground = null;
    [SerializeField] Image image_MainBackground_New = null;
    
    [SerializeField] AnimationGroup onSelectedAnims = null;
    
    BioCard currentlySelectedCard;
    int currentSelectedIndex;
    
    List<BioCard> bioCards;

    /// <summary>
    /// Set by the back button; it blocks new selections during the exit animation.
    /// </summary>
    bool exiting;
    
    /// <summary>
    /// OnEnable runs before Start on the first activation, so this flag keeps that setup enable
    /// from raising onEnterBios.
    /// </summary>
    bool hasStarted;
    
    public event System.Action onEnterBios;
    public event System.Action onExitBios;
    
    public bool isActive { get; private set; }

    void OnEnable()
    {
        button_Back.AddListener(OnClickBack);

        entryAnims.AnimateIn();

        exiting = false;

        UpdateEncounteredCharacters();
        
        // Refreshes the log for a card kept from the last visit, because SelectCard returns early
        // when the same card is chosen.
        if ( currentlySelectedCard != null ) chatLog.Populate(currentlySelectedCard.characterData);
        
        if (hasStarted)
        {
            isActive = true;
            onEnterBios?.Invoke();
            
            SoundManager.PlaySingle( SoundManager.Instance.sfx.itemInspectIn, 1 );
        }
        
        InputManager.controls.Gameplay.LeftShoulder.performed += LeftShoulderInput;
        InputManager.controls.Gameplay.RightShoulder.performed += RightShoulderInput;
        
        OverlayManager.OnOverlayAdded(gameObject);
    }

    void OnDisable()
    {
        RemoveListeners();
        
        OverlayManager.OnOverlayRemoved(gameObject);
    }
    
    void RemoveListeners()
    {
        button_Back.RemoveListener(OnClickBack);
        
        InputManager.controls.Gameplay.LeftShoulder.performed -= LeftShoulderInput;
        InputManager.controls.Gameplay.RightShoulder.performed -= RightShoulderInput;
    }

    void Start()
    {
        topSection.SetActive(false);
        textSection.SetActive(false);
        
        bioCards = new List<BioCard>();
        
        for ( int i = 0; i < characters.Length; i++ )
        {
            BioCard bioCard = Instantiate(prefab_BioCard, cardContainer);
            bioCard.SetData(characters[i], this);
            
            bioCards.Add(bioCard);
        }
        
        // The overlay stays hidden until something activates it, and the next OnEnable sees
        // hasStarted as true.
        gameObject.SetActive(false);

        hasStarted = true;
    }

    void UpdateEncounteredCharacters()
    {
        // The list is null during the setup enable, before Start has built the cards.
        if ( bioCards == null )
            return;
        
        bool firstEncountered = false;
        
        for ( int i = 0; i < bioCards.Count; i++ )
        {
            if ( PlayerData.currentSave.HasEncounteredCharacter(bioCards[i].characterData) )
            {
                // The first encountered card is selected, then any later card that matches the
                // most recently encountered character replaces it.
                if (!firstEncountered || PlayerData.currentSave.mostRecentlyEncounteredCharacterID == bioCards[i].characterData.ID)
                {
                    firstEncountered = true;
                    SelectCard(bioCards[i]);
                }
            
                // Flips are staggered by card position: card 0 flips after 1 s and card 3 after
                // 1.3 s.
                bioCards[i].Flip(1 + (i * 0.1f));
            }
        }
    }

    void OnClickBack()
    {
        exiting = true;
        
        button_Back.AnimateOut();

        // Listeners are removed at once, but the object stays active until the exit animation
        // ends.
        entryAnims.AnimateOut( () =>
        {
            gameObject.SetActive(false);
        } );

        RemoveListeners();

        isActive = false;
        
        onExitBios?.Invoke();
        
        SoundManager.PlaySingleWithPitch( SoundManager.Instance.sfx.itemInspectIn, 0.8f, 0.8f  );
    }

    void LeftShoulderInput(InputAction.CallbackContext context)
    {
        ScrollLeft();
    }

    void RightShoulderInput(InputAction.CallbackContext context)
    {
        ScrollRight();
    }
    
    void ScrollLeft()
    {
        // Moves left to the nearest encountered card and skips unencountered ones. At the first
        // card nothing happens.
        for ( int i = currentSelectedIndex - 1; i >= 0; i-- )
        {
            if ( PlayerData.currentSave.HasEncounteredCharacter(bioCards[i].characterData) )
            {
                SelectCard(bioCards[i]);
                return;
            }
        }
    }
    
    void ScrollRight()
    {
        // Works like ScrollLeft but moves right, with no wrap-around after the last card.
        for ( int i = currentSelectedIndex + 1; i < bioCards.Count; i++ )
        {
            if ( PlayerData.currentSave.HasEncounteredCharacter(bioCards[i].characterData) )
            {
                SelectCard(bioCards[i]);
                return;
            }
        }
    }

    public void SelectCard(BioCard bioCard)
    {
        if ( bioCard == currentlySelectedCard ) return;

        if ( exiting ) return;
        
        if ( ! PlayerData.currentSave.HasEncounteredCharacter(bioCard.characterData) ) return;

        topSection.SetActive(true);
        textSection.SetActive(true);
        
        // The plain background images keep the previous character's art while the _New images take
        // the new art, so both sets are present while onSelectedAnims plays. With no previous
        // card, the plain images are hidden.
        if ( currentlySelectedCard != null )
        {
            image_TopBackground.gameObject.SetActive(true);
            image_TopBackground.sprite = currentlySelectedCard.characterData.bio_TopBackgroundImage;

            image_MainBackground.gameObject.SetActive(true);
            image_MainBackground.sprite = currentlySelectedCard.characterData.bio_MainBackgroundImage;
            
            currentlySelectedCard.OnCardDeselected();
        }
        else
        {
            image_TopBackground.gameObject.SetActive(false);
            image_MainBackground.gameObject.SetActive(false);
        }
        
        image_Icon.sprite = bioCard.characterData.bio_Icon;
        image_Icon.SetNativeSize();

        image_TopBackground_New.sprite = bioCard.characterData.bio_TopBackgroundImage;
        image_MainBackground_New.sprite = bioCard.characterData.bio_MainBackgroundImage;
        
        characterAnimationHandler.SetCharacter(bioCard.characterData, false, CharacterSkin.a);
        characterAnimationHandler.Enter();

        bioCard.OnCardSelected();

        onSelectedAnims.AnimateIn();
        
        currentlySelectedCard = bioCard;
        // The shoulder-button scrolling starts from this index.
        currentSelectedIndex = bioCards.IndexOf(bioCard);
        
        // SetText reads currentlySelectedCard when it runs, so switching cards quickly within 0.5
        // s shows the latest card's text.
        LeanTween.delayedCall(0.5f, SetText);
        
        SoundManager.PlaySingle( SoundManager.Instance.sfx.cameraMove, 1 );
        SoundManager.PlaySingle( SoundManager.Instance.sfx.characterBio_CharacterEnter, 1 );
    }

    void SetText()
    {
        text_Role.text = LocalizationHandler.GetLocalizedString(currentlySelectedCard.characterData.role);
        text_CharacterName.text = currentlySelectedCard.characterData.fullName;
        text_CharacterBio.text = LocalizationHandler.GetLocalizedString(currentlySelectedCard.characterData.bio);
        
        chatLog.Populate(currentlySelectedCard.characterData);
    }
}
