using UnityEngine;
using TMPro;

public class PlantsIdentifiedCounter : MonoBehaviour
{
	public AllCharacterVisits allVisits;
	public AllPlantData allPlants;
	public TextMeshProUGUI text_Count;

	private void Start()
	{
		UpdateVisible();
		UpdateDisplay();
	}

	public void UpdateVisible()
	{
		if (ModeTracker.currentMode == Mode.Explore)
		{
			gameObject.SetActive(false);
		}
		else
		{
			// Outside Explore mode the counter is shown only when the current day is post-game.
			gameObject.SetActive(allVisits.GetCurrentDay().isPostGame);
		}
	}

	public void UpdateDisplay()
	{
		// On other days the text is left unchanged.
		if (allVisits.GetCurrentDay().isPostGame)
		{
			text_Count.text = PlayerData.instance.totalPlantsIdentified + "/" + GetTotalPlants();
		}
	}

	private int GetTotalPlants()
	{
		int plants = 0; 
		for(int i = 0; i < allPlants.plants.Length; i++)
		{
			// Shelf items and elixirs are left out of the total, so 10 entries holding 2 shelf
			// items and 1 elixir count as 7.
			if(allPlants.plants[i] is ShelfItemData || allPlants.plants[i] is ElixirData)
			{
				continue;
			}
			plants++;
		}
		return plants;
	}
}
