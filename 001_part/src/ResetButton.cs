/*
 * Button that calls ResetEverything on the dice mini game when clicked.
 */
using UnityEngine;

public class ResetButton : ButtonClickHandler
{
    [SerializeField]
    private DiceMiniGameManager diceGame;

    protected override void OnClick()
    {
        diceGame.ResetEverything();
    }
}
