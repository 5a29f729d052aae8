/*
 * Puzzle toggle button: each click flips a selected flag and swaps the sprite, and CompareToggle
 * reports whether the flag equals a given solution value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockPuzzleButton : ButtonClickHandler
{
    [SerializeField]
    private Sprite sprite_Selected;
    [SerializeField]
    private Sprite sprite_Unselected;
    [SerializeField]
    private Image image_Button;

    private bool isSelected = false;

    private void Start()
    {
        UpdateVisuals();
    }

    protected override void OnClick()
    {
        Toggle();
    }

    private void Toggle()
    {
        isSelected = !isSelected;
        UpdateVisuals();
    }

    private void UpdateVisuals()
    {
        if (isSelected)
        {
            image_Button.sprite = sprite_Selected;
        }
        else
        {
            image_Button.sprite = sprite_Unselected;
        }
    }

    public bool CompareToggle(bool solution)
    {
        // True when the current toggle matches the expected value, whether both are on or both are
        // off.
        return isSelected == solution;
    }
}
