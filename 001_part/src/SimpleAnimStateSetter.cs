/*
 * On enable, checks each state's triggers in order and jumps all animations to the start or end
 * for every match, so the last matching state wins.
 */
using UnityEngine;

[System.Serializable]
public class SimpleAnimStateWithTriggers
{
	public TriggerCheck[] triggers;
	public bool atEnd;
}

public class SimpleAnimStateSetter : MonoBehaviour
{
	[SerializeField] SimpleAnimStateWithTriggers[] states;
	[SerializeField] SimpleAnimation[] anims;

	private void OnEnable() {
		for (int i = 0; i < states.Length; i++)
		{
			if (PlayerData.currentSave.TriggersSet(states[i].triggers))
			{
				SetState(states[i].atEnd);
			}
		}
	}

	public void SetState(bool atEnd) {
		for (int i = 0; i < anims.Length; i++) {
			if (atEnd) {
				anims[i].GoToEnd();
			} else {
				anims[i].GoToStart();
			}
		}
	}
}
