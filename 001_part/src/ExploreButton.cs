/*
 * A button that switches the mode tracker to Explore mode when clicked.
 */
using UnityEngine;

public class ExploreButton : ButtonClickHandler
{
    [SerializeField] private ModeTracker modeTracker;

    protected override void OnClick()
    {
        modeTracker.SetMode(Mode.Explore);
    }
}
