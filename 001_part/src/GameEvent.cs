using System;
using UnityEngine;

/// <summary>
/// An event asset without data: raising it calls everything subscribed to onRaised.
/// </summary>
[CreateAssetMenu(menuName = "Events/GameEvent")]
public class GameEvent : ScriptableObject
{
    public event Action onRaised;

    public void Raise()
    {
        onRaised?.Invoke();
    }
}
