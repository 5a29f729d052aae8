/*
 * Shows or hides a filled marker. Filling activates it at once; emptying plays the out animation
 * and deactivates the marker only if the slot was not refilled in the meantime.
 */
using UnityEngine;
using UnityEngine.UI;

public class SideBarSlot : MonoBehaviour
{
    [SerializeField]
    private SimpleAnimation anim;

    [SerializeField]
    private GameObject filled;

    private bool showFilled;

    private void Awake()
    {
        UpdateVisuals(false);
    }

    public void UpdateVisuals(bool isFilled)
    {
        showFilled = isFilled;

        if (!isFilled)
        {
            anim.AnimateOut(Hide, false);

            return;
        }

        filled.SetActive(true);
    }

    private void Hide()
    {
        // A fill that arrives during the out animation sets showFilled, and this check keeps the
        // marker visible.
        if (showFilled)
        {
            return;
        }

        filled.SetActive(false);
    }
}
