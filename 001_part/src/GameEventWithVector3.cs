/*
 * Asset event that calls its registered listeners with a Vector3, the most recently registered
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Events/GameEventWithLocationData")]
public class GameEventWithVector3 : ScriptableObject
{
    private List<GameEventWithVector3Listener> listeners = new List<GameEventWithVector3Listener>();

    public void Raise(Vector3 vec3)
    {
        // Walking backwards lets a listener unregister during its own callback without the loop
        // skipping another listener.
        for (int i = listeners.Count - 1; i >= 0; i--)
            listeners[i].OnEventRaised(vec3);
    }

    public void RegisterListener(GameEventWithVector3Listener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(GameEventWithVector3Listener listener)
    {
        listeners.Remove(listener);
    }
}
