/*
 * Fills the end-of-game screen with the chosen ending's title, text, numbered name and plant
 * model, sets up the character cards, and awards achievements when it starts. Pressing Continue
 * fades the screen out. The fade's callback then shows the credits, plays the fade back in and
 * deactivates this screen. The canClick flag lets that sequence start only once, however often the
 * button is pressed.
 */
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class EndOfGame : MonoBehaviour
{
	private void OnEnable()
	{
		// The listener is added on enable and removed on disable, so re-enabling the screen never
		// leaves two subscriptions.
		this.btnContinue.button.onClick.AddListener(this.OnClickContinue);
	}

	private void OnDisable()
	{
		this.btnContinue.button.onClick.RemoveListener(this.OnClickContinue);
	}

	private void Start()
	{
		// The credits stay hidden until GotoCredits turns them on.
		this.credits.SetActive(false);
		this.CheckForEndingTriggered();
		this.DisplayCharacters();
		SteamAchievements.AwardAchievement("Ending");
		if (!PlayerData.instance.hasUsedHint)
		{
			SteamAchievements.AwardAchievement("Horticulturist");
		}
	}

	private void DisplayCharacters()
	{
		// The loop runs over the characters array, so charactersToDisplay needs at least as many
		// entries; each card also receives its position index.
		for (int i = 0; i < this.characters.Length; i++)
		{
			this.characters[i].Init(i, this.charactersToDisplay[i]);
		}
	}

	private void CheckForEndingTriggered()
	{
		this.ApplyEndingSnippet(this.allEndings.GetEnding());
	}

	private void ApplyEndingSnippet(EndingSnippetData endingSnippet)
	{
		this.text_EndingTitle.text = LocalizationService.GetPhraseTranslation(endingSnippet.phrase_title);
		this.text_Ending.text = LocalizationService.GetPhraseTranslation(endingSnippet.phrase_ending);
		// For example, an ending index of 2 picks "III" from numerals to replace <EndingNumber> in
		// the translated "ending" phrase, followed by " - " and the plant name; the index must be
		// 0 to 9 to stay inside numerals.
		this.text_EndingName.text = LocalizationService.GetPhraseTranslation("ending").Replace("<EndingNumber>", this.numerals[endingSnippet.index]) + " - " + endingSnippet.plant.localisedPlantName;
		this.AddPlant(endingSnippet.plant);
	}

	private void AddPlant(PlantData plantData)
	{
		GameObject obj = Object.Instantiate<GameObject>(plantData.large, this.plantContainer);
		// Only elixir models have the Liquid component in their children switched off on this
		// screen's copy.
		if (plantData is ElixirData)
		{
			obj.GetComponentInChildren<Liquid>().enabled = false;
		}
	}

	private void OnClickContinue()
	{
		if (this.canClick)
		{
			this.canClick = false;
			// The fade object is activated before its out-animation runs, and GotoCredits is only
			// reached through that animation's callback.
			this.fadeAnim.gameObject.SetActive(true);
			this.fadeAnim.AnimateOut(this.GotoCredits);
		}
	}

	private void GotoCredits()
	{
		this.credits.SetActive(true);
		this.fadeAnim.AnimateIn(null);
		base.gameObject.SetActive(false);
	}

	public GameObject credits;

	public EntryAnimBase fadeAnim;

	public SwitchableButton btnContinue;

	public AllEndingSnippetData allEndings;

	public TextMeshProUGUI text_EndingTitle;

	public Transform plantContainer;

	public TextMeshProUGUI text_Ending;

	public TextMeshProUGUI text_EndingName;

	public CharacterData[] charactersToDisplay;

	public CharacterEnd[] characters;

	private bool canClick = true;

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

	public PlayerInput playerInput;
}
