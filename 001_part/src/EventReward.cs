using System;
using UnityEngine;

// Token: 0x02000285 RID: 645
[Serializable]
public class EventReward
{
	// Token: 0x060019DF RID: 6623 RVA: 0x000B984A File Offset: 0x000B7A4A
	public bool RequiresRewardDisplay()
	{
		// Any non-empty plant, book page or desk item list needs the reward display; tokens and
		// the lab flag alone do not. All three arrays must be non-null.
		return this.plants.Length != 0 || this.plant_BookPages.Length != 0 || this.deskItems.Length != 0;
	}

	// Token: 0x04001620 RID: 5664
	public PlantData[] plants;

	// Token: 0x04001621 RID: 5665
	public PlantData[] plant_BookPages;

	// Token: 0x04001622 RID: 5666
	public ItemData[] deskItems;

	// Token: 0x04001623 RID: 5667
	public int exploreTokens;

	// Token: 0x04001624 RID: 5668
	public int dreadTokens;

	// Token: 0x04001625 RID: 5669
	public bool unlockLab;
}
