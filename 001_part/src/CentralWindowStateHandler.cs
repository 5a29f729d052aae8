/*
 * Provides an empty SetState method, so calling it has no effect.
 */
using UnityEngine;

public class CentralWindowStateHandler : MonoBehaviour
{
	public void SetState()
	{
	}
}
