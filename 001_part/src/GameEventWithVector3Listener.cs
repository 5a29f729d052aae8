/*
 * Component registered with its GameEventWithVector3 only while enabled, forwarding each raised
 * position to the response UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEventWithVector3Listener : MonoBehaviour
{
	public GameEventWithVector3 gameEvent;
	public UnityEvent<Vector3> response;

	private void OnEnable()
	{
		gameEvent.RegisterListener(this);
	}

	private void OnDisable()
	{
		gameEvent.UnregisterListener(this);
	}

	public void OnEventRaised(Vector3 vec3)
	{
		response.Invoke(vec3);
	}
}
