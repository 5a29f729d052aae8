using UnityEngine;

/// <summary>
/// The older shop's plant shelves: places every owned plant where the save last had it, and puts a
/// newly collected plant in the first free place. The first time a game opens the shop, it is
/// given the starting plants.
/// </summary>
public class PlantShelving : MonoBehaviour
{
    [SerializeField] private AllPlantData allPlants;
    [SerializeField] private StartingData startingData;
    [SerializeField] private Plant prefab_Plant;
    [SerializeField] private RectTransform[] shelves;
    [SerializeField] private RectTransform dragContainer;
    [SerializeField] private int plantsPerShelf = 6;
    [SerializeField] private float plantSpacing = 120f;

    private void Start()
    {
        for (int i = 0; i < PlayerData.instance.plantsOwned.Count; i++)
        {
            SavedPlant savedPlant = PlayerData.instance.plantsOwned[i];
            Vector3 pos = new Vector3(savedPlant.localShelfPos.x, savedPlant.localShelfPos.y, 0);
            CreatePlant(allPlants.GetPlantByID(savedPlant.ID), savedPlant.shelfID, pos);
        }

        if (!PlayerData.instance.hasStartedGame)
        {
            PlayerData.instance.hasStartedGame = true;
            for (int i = 0; i < startingData.startingPlants.Length; i++)
                AddPlant(startingData.startingPlants[i].plantID, true, false);
        }
    }

    /// <summary>
    /// A plant already owned is not added twice. Plants arriving as part of a group pop in one after
    /// another.
    /// </summary>
    public void AddPlant(int plantID, bool positionImmediately, bool isPartOfGroup)
    {
        if (PlayerData.instance.PlantIsOwned(plantID))
            return;

        PlayerData.instance.OnPlantCollected(plantID);

        int shelfID = 0;
        while (shelfID < shelves.Length - 1 && PlantsOnShelf(shelfID, plantID) >= plantsPerShelf)
            shelfID++;

        int place = PlantsOnShelf(shelfID, plantID);
        Vector3 pos = new Vector3((place - (plantsPerShelf - 1) * 0.5f) * plantSpacing, 0, 0);
        PlayerData.instance.UpdatePlantInfo(plantID, shelfID, pos);

        Plant plant = CreatePlant(allPlants.GetPlantByID(plantID), shelfID, pos);

        if (!positionImmediately)
        {
            plant.transform.localScale = Vector3.zero;
            float delay = isPartOfGroup ? place * 0.2f : 0f;
            LeanTween.scale(plant.gameObject, Vector3.one, 0.5f).setDelay(delay).setEase(LeanTweenType.easeOutBack);
        }
    }

    /// <summary>
    /// Counted from the save, so a plant out in a lab or viewer slot keeps its place on the shelf.
    /// </summary>
    private int PlantsOnShelf(int shelfID, int newPlantID)
    {
        int count = 0;
        foreach (SavedPlant savedPlant in PlayerData.instance.plantsOwned)
            if (savedPlant.shelfID == shelfID && savedPlant.ID != newPlantID)
                count++;
        return count;
    }

    private Plant CreatePlant(PlantData plantData, int shelfID, Vector3 localPos)
    {
        Plant plant = Instantiate(prefab_Plant);
        plant.Init(plantData, shelves[shelfID], localPos, dragContainer);
        return plant;
    }
}
