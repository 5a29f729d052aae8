/*
 * One puzzle row: SetData supplies a solution event and its moon sprite, and clicking the moon
 * compares each toggle button with the solution entry at the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockPuzzleSolutionEntry : MonoBehaviour
{
    [SerializeField]
    private Image image_Moon;
    [SerializeField]
    private ClockPuzzleButton[] buttons;
    [SerializeField]
    private Button moonButton;

    private ClockPuzzleSolutionEvent solutionEvent;

    private void OnEnable()
    {
        // The listener is added on enable and removed on disable, so it stays registered once
        // while the row is active.
        moonButton.onClick.AddListener(OnClickMoon);
    }

    private void OnDisable()
    {
        moonButton.onClick.RemoveListener(OnClickMoon);
    }

    public void SetData(ClockPuzzleSolutionEvent _solutionEvent)
    {
        solutionEvent = _solutionEvent;
        image_Moon.sprite = _solutionEvent.moonSprite;
    }

    private void OnClickMoon()
    {
        IsCompleted();
    }

    private bool IsCompleted()
    {
        // SetData must run first. The solution needs at least as many entries as there are
        // buttons, and an empty button array counts as completed.
        for(int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].CompareToggle(solutionEvent.solution[i]))
            {
                return false;
            }
        }

        return true;
    }
}
