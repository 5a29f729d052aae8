/*
 * Click handler that reopens the ending through its assigned ending handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingButton : ButtonClickHandler
{
    // Set in inspector
    [SerializeField] EndingHandler endingHandler;
    protected override void OnClick()
    {
        endingHandler.ReOpen();
    }
}
