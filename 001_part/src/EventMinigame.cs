/*
 * Declares serializable data describing an event option and its outcome, plus narration chosen by
 * triggers; none of it runs logic.
 */
using System;
using NormeRio.Localization;
using UnityEngine;

[Serializable]
public class EventOption
{
	public EventOptionType optionType;

	public PlantData plantRequired;

	public EventReward rewards;

	public NamedTrigger[] triggersToSet;

	public bool setMapAreaVisitedAfterThisOption;

	public string outcomeText;

	public CharacterDialogue[] outcomeDialogue;

	public string outcomeAnim;

	public bool displayPlantName = true;

	public TriggerBasedNarration[] triggerBasedNarrations;

	public string achievementToUnlock;

	public string leadsToGridRef;
}

[Serializable]
public class TriggerBasedNarration
{
	public Trigger[] triggers;

	/// <summary>
	/// The inline narration gets a multi-line field in the Inspector, and phrase_narration holds a
	/// separate phrase key.
	/// </summary>
	[TextArea]
	public string narration;

	public string phrase_narration;
}
