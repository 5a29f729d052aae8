/*
 * Applies the rewards of a chosen event option: new plants go to a display and the shelving, and
 * unowned book pages become page objects animated toward the plant book. Desk items go to the
 * desk, and explore or dread tokens go to their timers starting from the clicked button's
 * position. Named triggers and the lab unlock follow, and PlayerData is told last that rewards
 * were collected. The single plant and page collect methods are public and can also be called on
 * their own.
 */
using UnityEngine;
using UnityEngine.UI;
using NormeRio.Localization;

public class RewardCollector : MonoBehaviour {

    public PageTextureCreator pageTextureCreator;

    public AllPlantData allPlants;
    public GameObject newPlantDisplayPrefab;
    public Transform topCanvas;
    public PlantBook plantBook;
    public PlantShelving plantShelving;
    public Desk desk;
    public GameObject newPagePrefab;
    public EventTimer exploreTimer;
    public EventTimer dreadTimer;
    public Lab lab;

    public void CollectRewards(EventOption option, Transform buttonClicked)
	{
        Debug.Log("Get reward: " + option.rewards);

        // The length check matters because CollectPlants treats an empty array as all already
        // owned and would narrate that.
        if (option.rewards.plants.Length > 0)
		{
            CollectPlants(option.rewards.plants);
        }

        // Pages are counted first so each new page animation gets the batch size and its own
        // position, and owned pages take no slot. For example, three pages with the middle one
        // owned give a total of 2 and indexes 0 and 1.
        int totalNewPages = 0;
        for (int i = 0; i < option.rewards.plant_BookPages.Length; i++)
        {
            if (!PlayerData.instance.BookPageIsOwned(option.rewards.plant_BookPages[i]))
            {
                totalNewPages++;
            }
        }

        int pageIndex = 0;
        for (int i = 0; i < option.rewards.plant_BookPages.Length; i++)
		{
            if (!PlayerData.instance.BookPageIsOwned(option.rewards.plant_BookPages[i]))
            {
                CollectPage(option.rewards.plant_BookPages[i], totalNewPages, pageIndex);
                pageIndex++;
            }
        }

        for (int i = 0; i < option.rewards.deskItems.Length; i++)
        {
            desk.AddItem(option.rewards.deskItems[i], option.rewards.deskItems.Length, i);
        }

        if (option.rewards.exploreTokens > 0)
        {
            // The burst sound plays only when this reward alone reaches the timer's requirement
            // and the timer was not already ready before earning.
            if (option.rewards.exploreTokens >= exploreTimer.tokensRequired && !exploreTimer.IsReady())
            {
                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.earnExploreBurst);
            }
            exploreTimer.EarnTokens(option.rewards.exploreTokens, buttonClicked.position);
        }

        if(option.rewards.dreadTokens > 0)
		{
            EarnDread(option.rewards.dreadTokens, buttonClicked);
        }

        for (int i = 0; i < option.triggersToSet.Length; i++)
        {
            PlayerData.instance.SetNamedTrigger(option.triggersToSet[i]);
        }

        if (option.rewards.unlockLab)
		{
            lab.OnLabUnlocked();
        }

        // Called after every reward and trigger has been applied.
        PlayerData.instance.OnRewardsCollected();
    }

    public void EarnDread(int dread, Transform buttonClicked)
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.earnDread);
        dreadTimer.EarnTokens(dread, buttonClicked.position);
    }

    public void CollectPlant(PlantData plantData)
    {
        // An owned plant produces only a narration line, worded for brewing when it is an
        // ElixirData and for exploring otherwise, with no display or shelving change.
        if (PlayerData.instance.PlantIsOwned(plantData))
        {
            if (plantData is ElixirData)
            {
                NarrationHandler.AddNarration(LocalizationService.GetPhraseTranslation("narration_alreadybrewed"));
            }
            else
            {
                NarrationHandler.AddNarration(LocalizationService.GetPhraseTranslation("narration_alreadyexplored"));
            }
            return;
        }

        GameObject newPlant = Instantiate(newPlantDisplayPrefab);
        NewPlantAcquired displayAcquired = newPlant.GetComponent<NewPlantAcquired>();
        displayAcquired.Init(plantData);

        plantShelving.AddPlant(plantData.plantID, false, false);
    }

    public void CollectPlants(PlantData[] plantData)
	{
        int totalAlreadyOwned = 0;

        for (int i = 0; i < plantData.Length; i++)
        {
            if (PlayerData.instance.PlantIsOwned(plantData[i]))
            {
                totalAlreadyOwned++;
            }
        }

        // The reward is skipped only when every plant is already owned. If any plant is new, the
        // display gets the whole array, owned ones included, and AddPlant runs for each of them.
        if (totalAlreadyOwned == plantData.Length)
        {
            NarrationHandler.AddNarration(LocalizationService.GetPhraseTranslation("narration_alreadyexplored"));
            return;
        }

        GameObject newPlant = Instantiate(newPlantDisplayPrefab);
        NewPlantAcquired displayAcquired = newPlant.GetComponent<NewPlantAcquired>();
        displayAcquired.Init(plantData);

		for (int i = 0; i < plantData.Length; i++)
		{
			plantShelving.AddPlant(plantData[i].plantID, false, true);
		}
    }

    /// <summary>
    /// The defaults describe a single page: a batch of one at index 0.
    /// </summary>
    public void CollectPage(PageData pageItem, int totalPages = 1, int index = 0)
    {
        CollectPage(pageItem.plantData, totalPages, index);
    }

    public void CollectPage(PlantData plantData, int totalPages = 1, int index = 0)
    {
        if (!PlayerData.instance.BookPageIsOwned(plantData))
        {
            GameObject newPage = Instantiate(newPagePrefab);
            newPage.transform.SetParent(topCanvas);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // under the canvas.
            newPage.transform.localScale = Vector3.one;

            Sprite pageSprite = pageTextureCreator.GetPageSpriteRight(plantData);

            NewPage pageGraphic = newPage.GetComponent<NewPage>();
            pageGraphic.Init(totalPages, index, pageSprite, plantBook.transform);

            plantBook.OnGotNewPage();

            PlayerData.instance.OnBookPageCollected(plantData.plantID, allPlants);
		}
	}
}
