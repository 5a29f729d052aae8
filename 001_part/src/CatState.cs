using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;


/// <summary>
/// Cat behaviour states; Sleeping comes first, so it is zero and the default value.
/// </summary>
public enum CatState
{
    Sleeping,
    Sitting,
    Startled,
    Walking,
    LickingPaw,
    OffScreen,
    Purring,
    Swatting
}

/// <summary>
/// MiddleRight is zero, so an unset AnchorPos field reads as MiddleRight.
/// </summary>
public enum AnchorPos
{
    MiddleRight,
    BottomRight,
    MiddleTop,
}
