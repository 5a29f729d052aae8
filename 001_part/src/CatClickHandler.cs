/*
 * Makes the linked cat purr with a head tilt when this button is clicked.
 */
using Spine.Unity;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CatClickHandler : ButtonClickHandler
{
    [SerializeField] private Cat cat;

    protected override void OnClick()
    {
        cat.DoPurrWithHeadTilt();
    }
}
