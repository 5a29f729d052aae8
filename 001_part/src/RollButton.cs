/*
 * Button that asks the DiceRoller to roll when clicked.
 */
using UnityEngine;

public class RollButton : ButtonClickHandler
{
    [SerializeField]
    private DiceRoller diceRoller;

    protected override void OnClick()
    {
        diceRoller.Roll();
    }
}
