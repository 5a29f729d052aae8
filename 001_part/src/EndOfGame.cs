using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

// Token: 0x02000314 RID: 788
public class EndOfGame : MonoBehaviour
{
	// Token: 0x06001D6E RID: 7534 RVA: 0x000D85C3 File Offset: 0x000D67C3
	private void OnEnable()
	{
		// The same method group is removed in OnDisable; delegate equality lets the matching
		// remove detach it, so re-enabling never stacks listeners.
		this.btnContinue.button.onClick.AddListener(new UnityAction(this.OnClickContinue));
	}

	// Token: 0x06001D6F RID: 7535 RVA: 0x000D85E6 File Offset: 0x000D67E6
	private void OnDisable()
	{
		this.btnContinue.button.onClick.RemoveListener(new UnityAction(this.OnClickContinue));
	}

	// Token: 0x06001D70 RID: 7536 RVA: 0x000D860C File Offset: 0x000D680C
	private void Start()
	{
		// Credits stay hidden until the continue fade finishes; GotoCredits is the only place that
		// shows them.
		this.credits.SetActive(false);
		this.CheckForEndingTriggered();
		this.DisplayCharacters();
		// Reaching this screen always awards the ending achievement; the second one depends only
		// on the hint flag never having been set.
		SteamAchievements.AwardAchievement("Ending");
		if (!PlayerData.instance.hasUsedHint)
		{
			SteamAchievements.AwardAchievement("Horticulturist");
		}
	}

	// Token: 0x06001D71 RID: 7537 RVA: 0x000D865C File Offset: 0x000D685C
	private void DisplayCharacters()
	{
		// Iterates over characters, so charactersToDisplay must have at least as many entries or
		// the lookup throws.
		for (int i = 0; i < this.characters.Length; i++)
		{
			this.characters[i].Init(i, this.charactersToDisplay[i]);
		}
	}

	// Token: 0x06001D72 RID: 7538 RVA: 0x000D8698 File Offset: 0x000D6898
	private void CheckForEndingTriggered()
	{
		this.ApplyEndingSnippet(this.allEndings.GetEnding());
	}

	// Token: 0x06001D73 RID: 7539 RVA: 0x000D86AC File Offset: 0x000D68AC
	private void ApplyEndingSnippet(EndingSnippetData endingSnippet)
	{
		this.text_EndingTitle.text = LocalizationService.GetPhraseTranslation(endingSnippet.phrase_title);
		this.text_Ending.text = LocalizationService.GetPhraseTranslation(endingSnippet.phrase_ending);
		this.text_EndingName.text = LocalizationService.GetPhraseTranslation("ending").Replace("<EndingNumber>", this.numerals[endingSnippet.index]) + " - " + endingSnippet.plant.localisedPlantName;
		this.AddPlant(endingSnippet.plant);
	}

	// Token: 0x06001D74 RID: 7540 RVA: 0x000D873C File Offset: 0x000D693C
	private void AddPlant(PlantData plantData)
	{
		GameObject obj = Object.Instantiate<GameObject>(plantData.large, this.plantContainer);
		// Elixir plants carry a Liquid component that is switched off on this static display copy.
		if (plantData is ElixirData)
		{
			obj.GetComponentInChildren<Liquid>().enabled = false;
		}
	}

	// Token: 0x06001D75 RID: 7541 RVA: 0x000D876B File Offset: 0x000D696B
	private void OnClickContinue()
	{
		// canClick is never reset here, so the continue fade and the credits switch run at most
		// once.
		if (this.canClick)
		{
			this.canClick = false;
			this.fadeAnim.gameObject.SetActive(true);
			this.fadeAnim.AnimateOut(new global::System.Action(this.GotoCredits));
		}
	}

	// Token: 0x06001D76 RID: 7542 RVA: 0x000D87AC File Offset: 0x000D69AC
	private void GotoCredits()
	{
		// The fade animates back in over the credits before this object disables itself.
		this.credits.SetActive(true);
		this.fadeAnim.AnimateIn(null);
		base.gameObject.SetActive(false);
	}

	// Token: 0x04001A8A RID: 6794
	public GameObject credits;

	// Token: 0x04001A8B RID: 6795
	public EntryAnimBase fadeAnim;

	// Token: 0x04001A8C RID: 6796
	public SwitchableButton btnContinue;

	// Token: 0x04001A8D RID: 6797
	public AllEndingSnippetData allEndings;

	// Token: 0x04001A8E RID: 6798
	public TextMeshProUGUI text_EndingTitle;

	// Token: 0x04001A8F RID: 6799
	public Transform plantContainer;

	// Token: 0x04001A90 RID: 6800
	public TextMeshProUGUI text_Ending;

	// Token: 0x04001A91 RID: 6801
	public TextMeshProUGUI text_EndingName;

	// Token: 0x04001A92 RID: 6802
	public CharacterData[] charactersToDisplay;

	// Token: 0x04001A93 RID: 6803
	public CharacterEnd[] characters;

	// Token: 0x04001A94 RID: 6804
	private bool canClick = true;

	// Token: 0x04001A95 RID: 6805
	private string[] numerals = new string[]
	{
		"I",
		"II",
		"III",
		"IV",
		"V",
		"VI",
		"VII",
		"VIII",
		"IX",
		"X"
	};

	// Token: 0x04001A96 RID: 6806
	public PlayerInput playerInput;
}
