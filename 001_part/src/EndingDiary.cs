/*
 * Plays the ending's diary pages one at a time. Start writes the translated phrases of the ending
 * from GetEnding into the text boxes, hides them all, and reveals the first page 1.8 seconds
 * later. Each reveal hides the Continue button and blocks clicks until that box's TextFadeIn
 * raises onFaded, which brings the button back. Pressing Continue on the last page fades the
 * screen out, switches to the ending theme and loads the EndOfGame scene.
 */
using System;
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class EndingDiary : MonoBehaviour
{
	private void OnEnable()
	{
		this.button_Continue.onClick.AddListener(this.OnClickContinue);
		if (this.clickAction == null)
		{
			// The action is looked up once and cached, so OnDisable removes the same subscription
			// that was added here.
			this.clickAction = this.playerInput.actions["Click"];
		}
		this.clickAction.performed += this.OnClick;
	}

	private void OnDisable()
	{
		this.button_Continue.onClick.RemoveListener(this.OnClickContinue);
		this.clickAction.performed -= this.OnClick;
	}

	private void OnClick(InputAction.CallbackContext obj)
	{
	}

	private void OnClickContinue()
	{
		if (!this.canClick)
		{
			return;
		}
		// currentIndex starts at -1 and is advanced by ShowNext; with 3 phrases, presses at index
		// 0 and 1 show the next page and a press at index 2 ends the diary.
		if (this.currentIndex < this.phraseCount - 1)
		{
			this.ShowNext();
			return;
		}
		this.canClick = false;
		this.fadeAnim.gameObject.SetActive(true);
		this.fadeAnim.AnimateOut(this.GotoEnd);
	}

	private void ShowNext()
	{
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.writeDiary, 1f, false);
		this.canClick = false;
		this.button_Continue.gameObject.SetActive(false);
		this.currentIndex++;
		this.textBoxes[this.currentIndex].gameObject.SetActive(true);
		TextFadeIn textFadeIn = this.textBoxes[this.currentIndex].GetComponent<TextFadeIn>();
		// ReadyForNext runs when this box finishes fading in, which makes Continue usable again.
		textFadeIn.onFaded += this.ReadyForNext;
		textFadeIn.FadeIn();
	}

	private void ReadyForNext()
	{
		this.canClick = true;
		this.button_Continue.gameObject.SetActive(true);
	}

	private void GotoEnd()
	{
		SoundManager.Instance.StopAllMusic(2f);
		SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.endingTheme, 1f, 1f, 102f, false);
		LoadingScreen.LoadScene("EndOfGame");
	}

	private void Start()
	{
		SoundManager.Instance.StopAllMusic(5f);
		SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.diaryLoop, 5f, 1f, 0f, false);
		this.button_Continue.gameObject.SetActive(false);
		EndingSnippetData ending = this.allEndings.GetEnding();
		this.phraseCount = ending.phrases_diaryText.Length;
		// textBoxes needs at least as many entries as the ending has diary phrases; any extra
		// boxes are left as they are.
		for (int i = 0; i < ending.phrases_diaryText.Length; i++)
		{
			this.textBoxes[i].text = LocalizationService.GetPhraseTranslation(ending.phrases_diaryText[i]);
			this.textBoxes[i].gameObject.SetActive(false);
		}
		LeanTween.delayedCall(1.8f, this.ShowNext);
	}

	public EntryAnimBase fadeAnim;

	public Button button_Continue;

	public AllEndingSnippetData allEndings;

	public TextMeshProUGUI[] textBoxes;

	private int currentIndex = -1;

	private int phraseCount;

	/// <summary>
	/// This starts false, so clicks do nothing until the first page has finished fading in.
	/// </summary>
	private bool canClick;

	public PlayerInput playerInput;

	private InputAction clickAction;
}
