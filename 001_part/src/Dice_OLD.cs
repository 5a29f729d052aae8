/*
 * A clickable die that picks a random face from its face data unless held, shows that face's
 * sprite, and marks a claim by raising itself 30 units. Clicking toggles hold and swaps the
 * background sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class Dice_OLD : ButtonClickHandler
{
    [SerializeField] private DiceFaceData faceData;

    [Header("UI")]
    [SerializeField] private Image image_Face;
    [SerializeField] private Image image_Background;
    [SerializeField] private Sprite sprite_IsHeld;
    [SerializeField] private Sprite sprite_Normal;

    public int currentFaceIndex { get; private set; }
    public bool isClaimed { get; private set; }
    private bool isHeld;

    public int Roll()
    {
        // if we are rolling a dice that has been claimed, be sure to unclaim it first
        Unclaim();

        // A held die keeps its previous face, but its sprite is still refreshed below.
        if (!isHeld)
        {
            currentFaceIndex = faceData.GetRandom();
        }

        image_Face.sprite = faceData.GetFace(currentFaceIndex);
        return currentFaceIndex;
    }

    public void ResetHeldStatus()
    {
        isHeld = false;
        UpdateVisuals();
    }

    public void Claim()
    {
        isClaimed = true;
        UpdateHighlight();
    }

    public void Unclaim()
    {
        isClaimed = false;
        UpdateHighlight();
    }

    private void UpdateHighlight()
    {
        Vector3 pos = transform.localPosition;
        // A claimed die sits 30 units up in local y. Unclaiming puts it back at 0.
        pos.y = (isClaimed) ? 30 : 0;
        transform.localPosition = pos;
    }

    protected override void OnClick()
    {
        // Toggle holding the dice
        isHeld = !isHeld;

        UpdateVisuals();
    }

    private void UpdateVisuals()
    {
        if (isHeld) image_Background.sprite = sprite_IsHeld;
        else image_Background.sprite = sprite_Normal;
    }
}
