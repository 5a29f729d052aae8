using System;
using UnityEngine;

/// <summary>
/// A transition between two sections: plays its animations in and calls back when all are done.
/// </summary>
public class Transition : MonoBehaviour
{
    [SerializeField] private AnimatableObject[] animations;

    /// <summary>
    /// Starts every animation from its beginning, so the transition plays fully each time.
    /// </summary>
    public void DoTransition(Action onComplete)
    {
        for (int i = 0; i < animations.Length; i++)
            animations[i].GoToStart();

        SimpleAnimation.AnimateGroupIn(animations, onComplete);
    }
}
