/*
 * Shows a dialogue event line by line as speech bubbles, while the character talks with each
 * line's emotion. Each line advances after the time its bubble returns, through a delayed call.
 * Skipping cancels that call and advances at once, and pausing holds the next advance until
 * resume. After the last line, onFinishedSpeech fires and talking stops.
 */
using UnityEngine;

public class SpeechHandler : MonoBehaviour
{
	public CharacterAnimationHandler characterAnimationHandler;
	public RectTransform speechContainer;
	public GameObject speechBubblePrefab;

	CharacterDialogue[] speechLines;
	int currentSpeechIndex = 0;
	public bool isSpeaking { get; private set; }

	int tweenId;
	bool isPaused;
	bool readyForNextEvent;

	public OnFinishedSpeech onFinishedSpeech;
	public delegate void OnFinishedSpeech();

	private void Awake()
	{
		Clear();
	}

	public void Clear()
	{
		speechContainer.DestroyAllChildren();
	}

	public void OnClickSkip()
	{
		if (isSpeaking)
		{
			LeanTween.cancel(tweenId);
			DisplayNextInQueue();
		}
	}

	public void DisplaySpeech(DialogueEvent dialogueEvent)
	{
		isSpeaking = true;
		// Starts at -1 because DisplayNextInQueue increments before reading, so the first line is
		// index 0.
		currentSpeechIndex = -1;
		speechLines = dialogueEvent.dialogueLines;
		DisplayNextInQueue();
	}

	public void PauseEvent() {
		isPaused = true;
	}

	public void ResumeEvent() {
		isPaused = false;

		if (readyForNextEvent) {
			readyForNextEvent = false;
			DisplayNextInQueue();
		}
	}

	void DisplayNextInQueue()
	{
		// Pausing does not cancel a pending delayed call; its advance is recorded here and
		// replayed by ResumeEvent.
		if (isPaused) {
			readyForNextEvent = true;
			return;
		}

		currentSpeechIndex++;

		if (currentSpeechIndex < speechLines.Length)
		{
			GameObject go = Instantiate(speechBubblePrefab, speechContainer);
			SpeechBubble speech = go.GetComponent<SpeechBubble>();
			float displayTime = speech.DisplaySpeech(speechLines[currentSpeechIndex].line.GetLocalizedString());
			// Stored so a skip can cancel this delayed advance; tied to the handler so it goes with it.
			tweenId = LeanTween.delayedCall(gameObject, displayTime, DisplayNextInQueue).id;
			characterAnimationHandler.Talk(speechLines[currentSpeechIndex].emotion);
		}
		else
		{
			FinishSpeech();
		}
	}

	void FinishSpeech()
	{
        Debug.Log("Finish speech");
		isSpeaking = false;
		onFinishedSpeech?.Invoke();

		characterAnimationHandler.StopTalking();
	}
}
