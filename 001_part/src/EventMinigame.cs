using System;
using NormeRio.Localization;
using UnityEngine;

// Token: 0x020002A2 RID: 674
[Serializable]
public class EventOption
{
	// Token: 0x0400177D RID: 6013
	public EventOptionType optionType;

	// Token: 0x0400177E RID: 6014
	public PlantData plantRequired;

	// Token: 0x0400177F RID: 6015
	public EventReward rewards;

	// Token: 0x04001780 RID: 6016
	public NamedTrigger[] triggersToSet;

	// Token: 0x04001781 RID: 6017
	public bool setMapAreaVisitedAfterThisOption;

	// Token: 0x04001782 RID: 6018
	public string outcomeText;

	// Token: 0x04001783 RID: 6019
	public CharacterDialogue[] outcomeDialogue;

	// Token: 0x04001784 RID: 6020
	public string outcomeAnim;

	// Token: 0x04001785 RID: 6021
	public bool displayPlantName = true;

	// Token: 0x04001786 RID: 6022
	public TriggerBasedNarration[] triggerBasedNarrations;

	// Token: 0x04001787 RID: 6023
	public string achievementToUnlock;

	// Token: 0x04001788 RID: 6024
	public string leadsToGridRef;
}

// Token: 0x020002A3 RID: 675
[Serializable]
public class TriggerBasedNarration
{
	// Token: 0x04001789 RID: 6025
	public Trigger[] triggers;

	// Token: 0x0400178A RID: 6026
	[TextArea]
	public string narration;

	// Token: 0x0400178B RID: 6027
	public string phrase_narration;
}
