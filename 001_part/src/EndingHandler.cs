/*
 * Each call to DisplayNext advances one entry through an EndingData. ShowEnding sets the ending's
 * triggers, resets currentIndex to -1 and starts the walk. Text and character entries are stacked
 * in a scrolling column and re-enable clicking once the scroll ends, while title and fade entries
 * advance on timers. Plant entries hand off to a slot or shrine handler and hide the screen until
 * CorrectPlantsTriggered resumes it. A Continuation entry swaps in another EndingData. Clicks
 * advance only while canContinue is set and the settings are closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NormeRio.Localization;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The ending screen: shows an ending's entries one by one, advancing on click, and hides while
/// the player finds the plants an entry asks for. An ending is started by HandleEnding (or by the
/// older ShowEnding).
/// </summary>
public class EndingHandler : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.clickAction == null)
		{
			// The action is cached on the first enable, so OnDisable always unsubscribes the same
			// instance.
			this.clickAction = this.playerInput.actions["Click"];
		}
		this.clickAction.performed += this.OnClickAction;
	}

	private void OnDisable()
	{
		this.clickAction.performed -= this.OnClickAction;
	}

	private void OnClickAction(InputAction.CallbackContext obj)
	{
		if (this.canContinue && !GlobalReferences.settingsAreEnabled)
		{
			this.DisplayNext();
		}
	}

	private void Start()
	{
		// Main theme plays only outside epilogue days; the handler then hides itself until
		// ShowEnding activates it.
		// The shop of the newer game starts its own music and has no allVisits here.
		if (this.allVisits != null && !this.allVisits.days[PlayerData.instance.currentDayIndex].isEpilogue)
		{
			SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.mainTheme, 0f, 1f, 0f, false);
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Starts an ending in the shop: the visit gives way and the finale music starts. The day
	/// ends with it, and the sequence goes on to the newer diary.
	/// </summary>
	public void HandleEnding(EndingData _endingData)
	{
		PlayerData.currentSave.dayHasEnded = true;
		this.diaryScene = SceneNames.Diary;
		this.characterEvent.OnEndingTriggered();
		SoundManager.StopAllMusic(1f);
		SoundManager.PlayMusicLoop(SoundManager.Instance.sfx.finaleLoop, 1f, 1f, 2f, false);
		// Passing true makes ShowEnding skip its own shutdown and music switch, which were already
		// done above; characterVisitHandler is not notified on this path.
		this.ShowEnding(_endingData, true);
	}

	/// <summary>
	/// Brings the screen back, at the entry it was left on.
	/// </summary>
	public void ReOpen()
	{
		base.gameObject.SetActive(true);
		// This only plays introAnims back in and does not call DisplayNext, so currentIndex and
		// the stacked entries stay as they were.
		this.AnimateIn();
	}

	public void ShowEnding(EndingData _endingData, bool continuation = false)
	{
		if (!continuation)
		{
			this.characterVisitHandler.OnEndingTriggered();
			this.characterEvent.OnEndingTriggered();
			SoundManager.Instance.StopAllMusic(1f);
			SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.finaleLoop, 1f, 1f, 2f, false);
		}
		// Triggers are set before the first entry is shown, so a Continuation entry later in this
		// ending already sees them.
		for (int i = 0; i < _endingData.triggersToSet.Length; i++)
		{
			PlayerData.instance.SetNamedTrigger(_endingData.triggersToSet[i]);
		}
		this.title.gameObject.SetActive(false);
		base.gameObject.SetActive(true);
		this.clickToContinueTooltip.SetActive(false);
		this.fadeAnim.gameObject.SetActive(false);
		this.flashAnim.gameObject.SetActive(false);
		this.endingData = _endingData;
		// The index is set to -1 so DisplayNext's increment lands on entry 0. prevElementHeight,
		// totalCharacters and the container's children are not reset, so a continuation keeps
		// stacking below the earlier entries.
		this.currentIndex = -1;
		this.DisplayNext();
	}

	private void DisplayNext()
	{
		this.title.gameObject.SetActive(false);
		this.currentIndex++;
		// Clicking is blocked at the start of every step, and only the scroll completion in
		// WaitForHeight calls AllowContinue; title, fade, plant and continuation steps never
		// re-enable clicking themselves.
		this.DisableContinue();
		// One past the last entry ends the sequence: the optional achievement is awarded and the
		// diary scene loads (the older one unless HandleEnding started it).
		if (this.currentIndex == this.endingData.entries.Length)
		{
			if (!string.IsNullOrEmpty(this.endingData.achievementToUnlock))
			{
				SteamAchievements.AwardAchievement(this.endingData.achievementToUnlock);
			}
			LoadingScreen.LoadScene(this.diaryScene);
			return;
		}
		EndingEntry endingEntry = this.endingData.entries[this.currentIndex];
		// Flash, ending music and the entry's sound are independent extras that run before the
		// type-specific step below.
		if (endingEntry.doFlash)
		{
			this.flashAnim.gameObject.SetActive(true);
			this.flashAnim.AnimateIn(this.OnDoneFlash);
		}
		if (endingEntry.playEndingMusic)
		{
			SoundManager.Instance.StopAllMusic(0.5f);
			SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.endingTheme, 0.5f, 1f, 56f, false);
		}
		if (endingEntry.sfx != null)
		{
			SoundManager.Instance.PlaySingle(endingEntry.sfx, 1f, false);
		}
		switch (endingEntry.entryType)
		{
		case EndingEntryType.Title:
			this.title.Init(LocalizationService.GetPhraseTranslation(endingEntry.phrase_text));
			this.title.gameObject.SetActive(true);
			// A title advances by itself after 5 seconds and is hidden again at the top of the
			// next DisplayNext.
			LeanTween.delayedCall(5f, this.DisplayNext);
			return;
		case EndingEntryType.Text:
			this.AddTextEntry(endingEntry);
			return;
		case EndingEntryType.Character:
			this.AddCharacterEntry(endingEntry);
			return;
		case EndingEntryType.PlantRequired:
			// The screen then animates out and deactivates itself; the sequence only moves past
			// this entry when CorrectPlantsTriggered is called.
			this.singleSlotHandler.Init(endingEntry);
			SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.doExplore, 1f, false);
			this.AnimateOut();
			return;
		case EndingEntryType.MultiplePlantsRequired:
			this.shrineHandler.Init(endingEntry);
			SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.doExplore, 1f, false);
			this.AnimateOut();
			return;
		case EndingEntryType.PlantChoice:
			this.choiceSlotHandler.Init(endingEntry);
			SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.doExplore, 1f, false);
			this.AnimateOut();
			return;
		case EndingEntryType.FadeIn:
			this.fadeAnim.gameObject.SetActive(true);
			// FadeIn entries call AnimateOut and FadeOut entries call AnimateIn on fadeAnim; in
			// both cases the next entry follows after 2 seconds, whether or not the animation has
			// finished.
			this.fadeAnim.AnimateOut(null);
			LeanTween.delayedCall(2f, this.DisplayNext);
			return;
		case EndingEntryType.FadeOut:
			this.fadeAnim.gameObject.SetActive(true);
			this.fadeAnim.AnimateIn(null);
			LeanTween.delayedCall(2f, this.DisplayNext);
			return;
		case EndingEntryType.Continuation:
			// Only the first continuation whose triggers are all set is shown; the call replaces
			// endingData and restarts at index 0.
			for (int i = 0; i < endingEntry.triggerDependentContinuations.Length; i++)
			{
				if (PlayerData.instance.TriggersSet(endingEntry.triggerDependentContinuations[i].requiredTriggers))
				{
					this.ShowEnding(endingEntry.triggerDependentContinuations[i], true);
					return;
				}
			}
			// With no matching continuation, the method returns with clicking still disabled and
			// no timer set.
			return;
		default:
			return;
		}
	}

	private void OnDoneFlash()
	{
		this.flashAnim.gameObject.SetActive(false);
	}

	private void AnimateIn()
	{
		for (int i = 0; i < this.introAnims.Length; i++)
		{
			this.introAnims[i].AnimateIn(null);
		}
	}

	private void AnimateOut()
	{
		// The counter is reset so that AnimDone reaches OnAnimatedOut once, after every intro
		// animation has called back; with an empty array no callback arrives and the screen stays
		// active.
		this.animsDone = 0;
		for (int i = 0; i < this.introAnims.Length; i++)
		{
			this.introAnims[i].AnimateOut(this.AnimDone);
		}
	}

	private void AnimDone()
	{
		this.animsDone++;
		if (this.animsDone == this.introAnims.Length)
		{
			this.OnAnimatedOut();
		}
	}

	private void OnAnimatedOut()
	{
		this.fadeAnim.gameObject.SetActive(false);
		base.gameObject.SetActive(false);
	}

	public void CorrectPlantsTriggered()
	{
		SoundManager.Instance.StopAllMusic(2f);
		SoundManager.Instance.PlayMusicLoop(SoundManager.Instance.sfx.finaleLoop2, 2f, 1f, 0f, false);
		// The screen is reactivated and advanced past the plant entry; the intro animations are
		// not played back in here.
		base.gameObject.SetActive(true);
		this.DisplayNext();
	}

	private void DisableContinue()
	{
		this.canContinue = false;
		this.clickToContinueTooltip.SetActive(false);
	}

	private void AllowContinue()
	{
		this.canContinue = true;
		this.clickToContinueTooltip.SetActive(true);
	}

	private void AddTextEntry(EndingEntry entry)
	{
		SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.introWhoosh, 1f, UnityEngine.Random.Range(0.8f, 1.2f));
		// The entry is created under outerContainer and only moved into the scrolling container
		// once WaitForHeight has measured it.
		GameObject gameObject = global::UnityEngine.Object.Instantiate<GameObject>(this.entry_TextPrefab, this.outerContainer);
		if (!string.IsNullOrEmpty(entry.phrase_text))
		{
			gameObject.GetComponent<EndingEntry_Text>().Init(LocalizationService.GetPhraseTranslation(entry.phrase_text), entry.sketch);
		}
		else
		{
			gameObject.GetComponent<EndingEntry_Text>().Init("", entry.sketch);
		}
		// The height is read in the coroutine after the end of the frame, once layout has sized
		// the new entry.
		base.StartCoroutine(this.WaitForHeight(gameObject));
	}

	private void AddCharacterEntry(EndingEntry entry)
	{
		SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.introWhoosh, 0.5f, UnityEngine.Random.Range(0.8f, 1.2f));
		this.totalCharacters++;
		GameObject gameObject = global::UnityEngine.Object.Instantiate<GameObject>(this.entry_CharacterPrefab, this.outerContainer);
		// Flipped is true for every second character entry, counted across everything this handler
		// has shown.
		gameObject.GetComponent<EndingEntry_Character>().Init(entry.character, LocalizationService.GetPhraseTranslation(entry.phrase_text), entry.characterAltSkin, this.totalCharacters % 2 == 0);
		base.StartCoroutine(this.WaitForHeight(gameObject));
	}

	private IEnumerator WaitForHeight(GameObject obj)
	{
		// The entry is parked far away so it is not seen at an unmeasured spot during the wait.
		obj.transform.localPosition = new Vector2(10000f, 10000f);
		yield return new WaitForEndOfFrame();
		float height = obj.GetComponent<RectTransform>().rect.height;
		float gap = 10f;
		// For example, a new entry 200 high after one 100 high gives 100 + 50 + 10 = 160; the
		// first entry has a previous height of 0, so it gets half its height plus 10.
		float spacing = height * 0.5f + this.prevElementHeight * 0.5f + gap;
		obj.transform.localPosition = new Vector2(0f, -spacing);
		// SetParent keeps the world position set relative to outerContainer, and the container
		// then rises by the same spacing.
		obj.transform.SetParent(this.container);
		// Every child except the newest is darkened by a factor of 1.5 divided by its distance
		// from the end. The entry just before the newest, at distance 2, goes to 0.75 of its
		// current value and the one before that to 0.5. This repeats for each new entry, so older
		// entries keep darkening.
		foreach (Transform child in this.container)
		{
			if (child.GetSiblingIndex() < this.container.childCount - 1)
			{
				int distanceFromEnd = this.container.childCount - child.GetSiblingIndex();
				foreach (MaskableGraphic graphic in child.GetComponentsInChildren<MaskableGraphic>())
				{
					// The tween runs on the red channel only; OnUpdateColour writes that value
					// into red, green and blue while keeping alpha, so tinted graphics end up
					// grey.
					LeanTween.value(graphic.gameObject, graphic.color.r, graphic.color.r * (1.5f / distanceFromEnd), 1f).setOnUpdate(delegate(float val)
					{
						this.OnUpdateColour(val, graphic);
					});
				}
			}
		}
		// AllowContinue runs only when the one-second scroll completes, so a click cannot advance
		// the sequence mid-move.
		LeanTween.moveLocalY(this.container.gameObject, this.container.localPosition.y + spacing, 1f).setEase(LeanTweenType.easeOutCubic).setOnComplete(this.AllowContinue);
		// This height is kept for the next entry's spacing calculation.
		this.prevElementHeight = height;
		yield break;
	}

	private void OnUpdateColour(float val, MaskableGraphic mg)
	{
		float a = mg.color.a;
		Color color = new Color(val, val, val, a);
		mg.color = color;
	}

	public EndingWithStartedTrigger[] endingStartedTriggers;

	/// <summary>
	/// The panel of an ending asking for several items at once while one shows; the endings here
	/// ask for plants through the slot handlers, so none does.
	/// </summary>
	public ItemsRequiredPanel itemsRequiredPanel { get; private set; }

	public AllCharacterVisits allVisits;

	public EntryAnimBase flashAnim;

	public ShrineHandler shrineHandler;

	public SingleSlotHandler singleSlotHandler;

	public ChoiceSlotHandler choiceSlotHandler;

	public CharacterVisitHandler characterVisitHandler;

	public CharacterEvent characterEvent;

	public EndingEntry_Title title;

	public EntryAnimBase fadeAnim;

	public EntryAnimBase[] introAnims;

	public RectTransform container;

	public GameObject entry_TextPrefab;

	public GameObject entry_CharacterPrefab;

	public GameObject clickToContinueTooltip;

	public Transform outerContainer;

	private EndingData endingData;

	private int currentIndex = -1;

	private float prevElementHeight;

	private bool canContinue;

	private int totalCharacters;

	public PlayerInput playerInput;

	private InputAction clickAction;

	private int animsDone;

	/// <summary>
	/// This is the scene ShowEnding loads at the end when used on its own; HandleEnding overwrites
	/// it.
	/// </summary>
	private string diaryScene = "EndOfGame_Diary";
}

/// <summary>
/// Pairs a set of required triggers with an ending, and is serializable so it can be set in the
/// Inspector.
/// </summary>
[Serializable]
public class EndingWithStartedTrigger
{
	public Trigger[] requiredTriggers;

	public EndingData ending;
}
