using UnityEngine;

/// <summary>
/// Fires events when the object is disabled or activated. Works for 3D stuff only.
/// </summary>
public class ObjectActivationEventFirer3D : MonoBehaviour
{
    [SerializeField]
    GameEvent event_OnActivate3D;
    [SerializeField]
    GameEvent event_OnDisable3D;
    void OnEnable()
    {
        // Both events fire on every enable or disable, including the first enable at scene load.
        event_OnActivate3D.Raise();
    }
    void OnDisable()
    {
        event_OnDisable3D.Raise();
    }
}
