using System;
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

// Token: 0x02000315 RID: 789
public class EndingDiary : MonoBehaviour
{
	// Token: 0x06001D78 RID: 7544 RVA: 0x000D87D4 File Offset: 0x000D69D4
	private void OnEnable()
	{
		// The input action is looked up once and cached; OnClick is an empty handler, so pointer
		// clicks do nothing on their own.
		this.button_Continue.onClick.AddListener(new UnityAction(this.OnClickContinue));
		if (this.clickAction == null)
		{
			this.clickAction = this.playerInput.actions["Click"];
		}
		this.clickAction.performed += this.OnClick;
	}

	// Token: 0x06001D79 RID: 7545 RVA: 0x000D8833 File Offset: 0x000D6A33
	private void OnDisable()
	{
		this.button_Continue.onClick.RemoveListener(new UnityAction(this.OnClickContinue));
		this.clickAction.performed -= this.OnClick;
	}

	// Token: 0x06001D7A RID: 7546 RVA: 0x000D8863 File Offset: 0x000D6A63
	private void OnClick(InputAction.CallbackContext obj)
	{
	}

	// Token: 0x06001D7B RID: 7547 RVA: 0x000D8865 File Offset: 0x000D6A65
	private void OnClickContinue()
	{
		// Clicks are refused while a page is still fading in; ReadyForNext re-enables them.
		if (!this.canClick)
		{
			return;
		}
		// While pages remain, a click reveals the next one; on the last page it fades out to the
		// final screen.
		if (this.currentIndex < this.phraseCount - 1)
		{
			this.ShowNext();
			return;
		}
		this.canClick = false;
		this.fadeAnim.gameObject.SetActive(true);
		this.fadeAnim.AnimateOut(new global::System.Action(this.GotoEnd));
	}

	// Token: 0x06001D7C RID: 7548 RVA: 0x000D88A2 File Offset: 0x000D6AA2
	private void ShowNext()
	{
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.writeDiary, 1f, false);
		// Input and the button stay off until the page's onFaded event calls ReadyForNext.
		this.canClick = false;
		this.button_Continue.gameObject.SetActive(false);
		this.currentIndex++;
		this.textBoxes[this.currentIndex].gameObject.SetActive(true);
		TextFadeIn component = this.textBoxes[this.currentIndex].GetComponent<TextFadeIn>();
		// Each index is revealed only once, since currentIndex only increases, so onFaded gains at
		// most one handler per box.
		component.onFaded += this.ReadyForNext;
		component.FadeIn();
	}

	// Token: 0x06001D7D RID: 7549 RVA: 0x000D88E3 File Offset: 0x000D6AE3
	private void ReadyForNext()
	{
		this.canClick = true;
		this.button_Continue.gameObject.SetActive(true);
	}

	// Token: 0x06001D7E RID: 7550 RVA: 0x000D88FD File Offset: 0x000D6AFD
	private void GotoEnd()
	{
		SoundManager.Instance.StopAllMusic(2f);
		// The ending theme is started here before the scene load, so it keeps playing into the
		// EndOfGame scene from the given offset.
		SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.endingTheme, 1f, 1f, 102f, false);
		LoadingScreen.LoadScene("EndOfGame");
	}

	// Token: 0x06001D7F RID: 7551 RVA: 0x000D8934 File Offset: 0x000D6B34
	private void Start()
	{
		SoundManager.Instance.StopAllMusic(5f);
		SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.diaryLoop, 5f, 1f, 0f, false);
		this.button_Continue.gameObject.SetActive(false);
		EndingSnippetData ending = this.allEndings.GetEnding();
		this.phraseCount = ending.phrases_diaryText.Length;
		// Assumes textBoxes has at least as many boxes as the ending has diary phrases; unused
		// extra boxes keep their prior text but are never shown.
		for (int i = 0; i < ending.phrases_diaryText.Length; i++)
		{
			this.textBoxes[i].text = LocalizationService.GetPhraseTranslation(ending.phrases_diaryText[i]);
			this.textBoxes[i].gameObject.SetActive(false);
		}
		// The first page appears after a short delay; currentIndex starts at -1 so that call shows
		// box 0.
		LeanTween.delayedCall(1.8f, new global::System.Action(this.ShowNext));
	}

	// Token: 0x04001A97 RID: 6807
	public EntryAnimBase fadeAnim;

	// Token: 0x04001A98 RID: 6808
	public Button button_Continue;

	// Token: 0x04001A99 RID: 6809
	public AllEndingSnippetData allEndings;

	// Token: 0x04001A9A RID: 6810
	public TextMeshProUGUI[] textBoxes;

	// Token: 0x04001A9B RID: 6811
	private int currentIndex = -1;

	private int phraseCount;

	// Token: 0x04001A9C RID: 6812
	private bool canClick;

	// Token: 0x04001A9D RID: 6813
	public PlayerInput playerInput;

	// Token: 0x04001A9E RID: 6814
	private InputAction clickAction;
}
