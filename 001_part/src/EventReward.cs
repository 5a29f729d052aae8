/*
 * Reward data; RequiresRewardDisplay counts only plants, book pages and desk items, so tokens or
 * unlockLab alone need no display.
 */
using System;
using UnityEngine;

[Serializable]
public class EventReward
{
	public bool RequiresRewardDisplay()
	{
		return this.plants.Length != 0 || this.plant_BookPages.Length != 0 || this.deskItems.Length != 0;
	}

	public PlantData[] plants;

	public PlantData[] plant_BookPages;

	public ItemData[] deskItems;

	public int exploreTokens;

	public int dreadTokens;

	public bool unlockLab;
}
