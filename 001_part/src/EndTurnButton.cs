/*
 * A button that forwards clicks to onEndTurn, and does nothing when it is unset.
 */
using System;
using UnityEngine;

public class EndTurnButton : ButtonClickHandler
{
    public Action onEndTurn;

    protected override void OnClick()
    {
        onEndTurn?.Invoke();
    }
}
