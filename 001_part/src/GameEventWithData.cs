/*
 * Asset-based event that calls each registered listener with a payload; listeners register on
 * enable and unregister on disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEventWithData<T> : ScriptableObject
{
    private List<GameEventWithDataListener<T>> listeners = new List<GameEventWithDataListener<T>>();

    public void Raise(T data)
    {
        // Reverse order keeps indexes valid if a listener unregisters mid-raise.
        for (int i = listeners.Count - 1; i >= 0; i--)
            listeners[i].OnEventRaised(data);
    }

    public void RegisterListener(GameEventWithDataListener<T> listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(GameEventWithDataListener<T> listener)
    {
        listeners.Remove(listener);
    }
}
