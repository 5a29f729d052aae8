/*
 * Component that registers with its event while enabled and forwards each raised value to the
 * response UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEventWithDataListener<T> : MonoBehaviour
{
	public GameEventWithData<T> gameEvent;
	public UnityEvent<T> response;

	private void OnEnable()
	{
		gameEvent.RegisterListener(this);
	}

	private void OnDisable()
	{
		gameEvent.UnregisterListener(this);
	}

	public void OnEventRaised(T data)
	{
		response.Invoke(data);
	}
}
