/*
 * A selectable portrait card in the character bios screen. It holds one character's data and the
 * owning CharacterBios, and passes clicks to that screen's SelectCard. It plays its highlight and
 * animation groups when the screen selects or deselects it. Flip shows the card back, turns the
 * image edge-on, then swaps in the character art and turns it face-on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BioCard : ButtonClickHandler
{
    [SerializeField] GameObject highlight = null;

    [SerializeField] Image image_Card = null;
    [SerializeField] Sprite sprite_Default = null;

    [SerializeField] AnimationGroup onSelectedAnims = null;
    [SerializeField] AnimationGroup onDeselectedAnims = null;

    float animTime = 0.5f;

    public CharacterData characterData { get; private set; }

    CharacterBios characterBios;

    void Awake()
    {
        highlight.SetActive(false);
    }
    
    public void SetData(CharacterData characterData, CharacterBios characterBios)
    {
        this.characterData = characterData;
        this.characterBios = characterBios;
    }

    public void Flip(float delay)
    {
        LeanTween.cancel(gameObject);

        image_Card.sprite = sprite_Default;
        // Each half of the flip takes half of animTime. That is 0.25 s to reach 90 degrees on Y,
        // where the image is edge-on and ContinueFlip swaps the sprite, then 0.25 s back to zero.
        LeanTween.rotate(image_Card.gameObject, new Vector3(-8, 90, 2), animTime * 0.5f).setDelay(delay).setOnComplete(ContinueFlip);
    }

    void ContinueFlip()
    {
        image_Card.sprite = characterData.bio_CardImage;
        LeanTween.rotate(image_Card.gameObject, new Vector3(0, 0, 0), animTime * 0.5f);
    }

    protected override void OnClick()
    {
        characterBios.SelectCard(this);
    }

    public void OnCardDeselected()
    {
        highlight.SetActive(false);
        onDeselectedAnims.AnimateOut();
    }

    public void OnCardSelected()
    {
        highlight.SetActive(true);
        onSelectedAnims.AnimateIn();
    }
}
