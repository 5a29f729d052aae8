/*
 * Passes a click on to the speech handler so it skips the current line.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipDialogueButton : ButtonClickHandler
{
	[SerializeField] SpeechHandler speechHandler;

	protected override void OnClick()
	{
		speechHandler.OnClickSkip();
	}
}
