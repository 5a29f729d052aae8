using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[Serializable]
public class PlayerData
{
    private static PlayerData _instance;

    public const string Scene_Menu      = "Titles";
    public const string Scene_Main      = "Main";
    public const string Scene_EndOfDay  = "EndOfDay";
    public const string Scene_Diary     = "EndOfGame_Diary";
    public const string Scene_EndOfGame = "EndOfGame";
    public const string Scene_GameOver  = "GameOver";
    
    public string currentGridRef = "";
    public string currentScene = Scene_Main;
    public string filePath;
    public int version;
    public long gameID;
    public DateTime timeStamp;
    
    public int prevVisitIndex = -1;
    public int currentVisitIndex = -1;
    
    public List<SavedPlant> plantsOwned { get; private set; }
    public List<int> bookPagesOwned { get; private set; }
    public List<SavedDeskItem> itemsOwned { get; private set; }
    public List<SavedDeskItem> usedItems { get; private set; }
    public List<NamedTrigger> triggersSet { get; private set; }
    public List<string> areasTickedOff { get; private set; }
    public int currentDayIndex { get; private set; }
    public PendingRewards pendingRewards;
    
    public bool acceptAnyPlantCheatEnabled;
    public bool finalVisitHasOccurred;
    public bool gameFinished;
    public bool hasLabelled;
    public bool hasStartedGame;
    public bool postGameFinished;
    public bool characterBiosAvailable;

    public bool exploreHasBeenActivated;
    public bool drawerHasBeenOpened;
    public bool viewingDeviceHasBeenActivated;
    public bool boxHasBeenOpened;
    public bool labHasBeenUnlocked;
    public bool labHasBeenVisited;
    
    public float currentExploreTokens;
    public float currentDreadTokens;
    
    public int totalPlantsIdentified;

    public bool hasUsedHint;
    
    public int currentTipIndex;

    public int timesFailed;
    public bool gameOvered;

    private static string AutosaveFilePath()
    {
        return Application.persistentDataPath + "/Autosave_" + instance.gameID + ".gd";
    }

    private static string NewFilePath()
    {
        return FilePathForDay(instance.currentDayIndex, instance.gameID);
    }
    private static string EndOfDayFilePath()
    {
        return FilePathForDayEnd((instance.currentDayIndex), instance.gameID);
    }

    private static string FilePathForDay(int dayIndex, long gameID)
    {
        return Application.persistentDataPath + "/Day" + (dayIndex + 1) + "_"+gameID+".gd";
    }

    private static string FilePathForDayEnd(int dayIndex, long gameID)
    {
        return Application.persistentDataPath + "/Day" + (dayIndex + 1) + "_End" + "_"+gameID+".gd";
    }

    public static List<PlayerData> GetAllUserSaves()
    {
        Debug.Log("Loading user data");
        var saves = new List<PlayerData>();
        var files = Directory.EnumerateFiles(Application.persistentDataPath, "*.gd");
        BinaryFormatter bf = new BinaryFormatter();
        foreach (var path in files)
        {
            FileStream file = File.Open(path, FileMode.Open);
            try
            {
                using (file)
                {
                    PlayerData data = (PlayerData)bf.Deserialize(file);
                    data.filePath = path;
                    if(!data.gameOvered && data.version >= GlobalReferences.minSaveVersion) saves.Add(data);
                }
            }
            catch
            {
                Debug.Log("ERROR LOADING SAVE, IGNORING");
            }
        }

        return saves;
    }

    public static void LoadLatestAutosave()
    {
        var bf = new BinaryFormatter();
        var lastUpdate = new DateTime();
        var newData = instance;
        foreach (var path in Directory.EnumerateFiles(Application.persistentDataPath,
            "Autosave_*.gd"))
        {
            var file = File.Open(path, FileMode.Open);
            Debug.Log("Checking autosave: "+path);
            try
            {
                using (file)
                {
                    PlayerData data = (PlayerData)bf.Deserialize(file);
                    if (data.timeStamp > lastUpdate && data.version >= GlobalReferences.minSaveVersion)
                    {
                        lastUpdate = data.timeStamp;
                        newData = data;
                    }
                }
            }
            catch
            {
                Debug.Log("ERROR LOADING SAVE, IGNORING");
            }
        }

        if (newData.gameOvered)
        {
            // Revert to end of day
            var day_EndPath = FilePathForDay(newData.currentDayIndex, newData.gameID);
            Debug.Log("Autosave is game overed, loading "+day_EndPath+" instead");
            if (File.Exists(day_EndPath))
            {
                var file = File.Open(day_EndPath, FileMode.Open);
                using (file)
                {
                    newData = (PlayerData)bf.Deserialize(file);
                    if (newData.version < GlobalReferences.minSaveVersion) newData = new PlayerData();
                }
            }
            else
            {
                newData = new PlayerData();
            }
        }

        Load(newData);
    }

    public static void Load(PlayerData data)
    {
        _instance = data;
    }

    public static void Autosave()
    {
        SaveUserData(AutosaveFilePath());
    }

    public static void SaveUserData()
    {
        if (instance.gameOvered) return;
        SaveUserData(NewFilePath());
    }
    
    public static void SaveUserDataDayEnd()
    {
        SaveUserData(EndOfDayFilePath());
    }

    private static void SaveUserData(string filePath)
    {
        Debug.Log("Save data for game "+instance.gameID);
        instance.timeStamp = DateTime.Now;
        var bf = new BinaryFormatter();
        FileStream file = File.Create(filePath);
        bf.Serialize(file, instance);
        file.Close();
        Debug.Log("Saved locally");
    }

    public static PlayerData instance
    {
        get
        {
            if (_instance == null) NewGame();
            return _instance;
        }
    }

    public static void NewGame()
    {
        Debug.Log("________________________________________NEW GAME________________________________________");
        _instance = new PlayerData();
        _instance.SetInitialData();
    }

    private void SetInitialData()
    {
        version = GlobalReferences.version;
        gameID = DateTime.Now.Ticks;
        plantsOwned = new List<SavedPlant>();
        bookPagesOwned = new List<int>();
        itemsOwned = new List<SavedDeskItem>();
        usedItems = new List<SavedDeskItem>();
        triggersSet = new List<NamedTrigger>();
        areasTickedOff = new List<string>();
    }

    public void ReorderBookPages(AllPlantData plantData)
    {
        bookPagesOwned = bookPagesOwned.OrderBy(o => plantData.GetPlantByID(o).localisedPlantName).ToList();
    }

    public void SetStartDay(int day)
    {
        if (currentDayIndex == 0)
            currentDayIndex = day - 1;
    }

    public void NewDay()
    {
        prevVisitIndex = -1;
        currentVisitIndex = -1;
        currentDayIndex++;

        currentExploreTokens = 10;
        currentDreadTokens = 0;
    }

    public bool PlantIsOwned(PlantData plant)
    {
        return PlantIsOwned(plant.plantID);
    }

    public bool PlantIsOwned(int plantIndex)
    {
        return plantsOwned.Contains(new SavedPlant(plantIndex), new PlantIDComparer());
    }

    public bool BookPageIsOwned(PlantData plant)
    {
        return BookPageIsOwned(plant.plantID);
    }

    public bool BookPageIsOwned(int plantIndex)
    {
        return bookPagesOwned.Contains(plantIndex);
    }

    public bool ItemIsOwned(ItemData item)
    {
        return ItemIsOwned(item.itemID);
    }

    public bool ItemIsOwned(int itemIndex)
    {
        return itemsOwned.Contains(new SavedDeskItem(itemIndex), new ItemIDComparer());
    }

    public bool ItemHasBeenUsed(ItemData item)
    {
        return ItemHasBeenUsed(item.itemID);
    }

    public bool ItemHasBeenUsed(int itemIndex)
    {
        return usedItems.Contains(new SavedDeskItem(itemIndex), new ItemIDComparer());
    }

    public SavedDeskItem GetSavedItem(int itemID)
    {
        return itemsOwned.Find(x => x.ID == itemID);
    }

    public SavedPlant GetSavedPlant(int plantID)
    {
        return plantsOwned.Find(x => x.ID == plantID);
    }

    public void UpdatePlantInfo(int plantID, int shelfID, Vector3 localShelfPos)
    {
        var savedPlant = GetSavedPlant(plantID);
        if (savedPlant != null)
        {
            savedPlant.shelfID = shelfID;
            savedPlant.localShelfPos = new MyVec2(localShelfPos);
        }
    }

    public void OnPlantIdentified(Plant plantUsed)
    {
        var plant = GetSavedPlant(plantUsed.plantData.plantID);
        if (plant == null)
        {
            Debug.Log("OnPlantIdentified ERROR");
            Debug.Log("Plant ID: " + plantUsed.plantData.plantID);
        }
        if (plantUsed.plantData is ElixirData == false && !plant.identified) totalPlantsIdentified++;
        plant.identified = true;
        if (PlayerPrefs.GetInt(PlayerPrefSetting.AutoLabel.ToString(), 0) == 1 && plantUsed != null)
        {
            plant.label = plantUsed.plantData.localisedPlantName;
            plantUsed.OnUpdatedLabel();
            hasLabelled = true;
        }
    }

    public void SetPlantNOTIdentified_OnlyUseForOldSaves(PlantData plantData)
    {
        if (plantsOwned.Contains(new SavedPlant(plantData.plantID), new PlantIDComparer()))
        {
            GetSavedPlant(plantData.plantID).identified = false;
        }
    }
    
    public void SetPlantIdentified_OnlyUseForOldSaves(PlantData plantData)
    {
        var plant = GetSavedPlant(plantData.plantID);
        if (plantData is ElixirData == false && !plant.identified) totalPlantsIdentified++;
        plant.identified = true;
    }

    public bool PlantHasBeenIdentified(PlantData plant)
    {
        return PlantHasBeenIdentified(plant.plantID);
    }

    public bool PlantHasBeenIdentified(int plantID)
    {
        return plantsOwned.Contains(new SavedPlant(plantID), new PlantIDComparer()) && GetSavedPlant(plantID).identified;
    }

    public void UpdateItemInfo(int itemID, Vector2 localPos, int areaID)
    {
        var item = GetSavedItem(itemID);
        if (item != null)
        {
            item.parentID = areaID;
            item.localPos = new MyVec2(localPos);
        }
    }

    public int GetOwnedBookPagePlantIndexAt(int pageIndex)
    {
        if(pageIndex >= 0 && pageIndex < bookPagesOwned.Count) return bookPagesOwned[pageIndex];
        return -1;
    }
    
    public int GetPageIndex(PlantData plantData)
    {
        return bookPagesOwned.FindIndex(x => x == plantData.plantID);
    }

    public void OnPlantCollected(int plantIndex)
    {
        var plant = new SavedPlant(plantIndex);
        if (plantsOwned.Contains(plant, new PlantIDComparer()) == false)
        {
            plantsOwned.Add(plant);
        }
    }

    public void OnBookPageCollected(int plantIndex, AllPlantData allPlants)
    {
        if(bookPagesOwned.Contains(plantIndex) == false)
            bookPagesOwned.Add(plantIndex);
        
        ReorderBookPages(allPlants);
    }

    public void OnItemCollected(int itemIndex)
    {
        Debug.Log("Collected item "+itemIndex);
        var item = new SavedDeskItem(itemIndex);
        if (itemsOwned.Contains(item, new ItemIDComparer()) == false)
            itemsOwned.Add(item);
    }

    public void OnItemUsedUp(int itemIndex)
    {
        var item = GetSavedItem(itemIndex);
        if (item != null)
        {
            usedItems.Add(item);
            itemsOwned.Remove(item);
        }
    }

    public void TickOffArea(string gridRef)
    {
        if(areasTickedOff == null) areasTickedOff = new List<string>();
        
        if(areasTickedOff.Contains(gridRef) == false)
        {
            areasTickedOff.Add(gridRef);
        }
    }

    public bool ItemLeadsSomwhere(ItemData itemData)
    {
        if (!string.IsNullOrWhiteSpace(itemData.leadsToGridRef) ||
            (itemData.secondaryGridRefs != null && itemData.secondaryGridRefs.Length > 0))
        {
            return true;
        }
        
        return false;
    }

    public bool AreaHasBeenVisited(ItemData itemData)
    {
        if(areasTickedOff == null) areasTickedOff = new List<string>();
        
        if (!string.IsNullOrWhiteSpace(itemData.leadsToGridRef) &&
            areasTickedOff.Contains(itemData.leadsToGridRef))
        {
            return true;
        }

        if (itemData.secondaryGridRefs != null)
        {
            for (int i = 0; i < itemData.secondaryGridRefs.Length; i++)
            {
                if (areasTickedOff.Contains(itemData.secondaryGridRefs[i]))
                {
                    return true;
                }
            }
        }

        return false;
    }
    
    public void SetNamedTrigger(NamedTrigger namedTrigger)
    {
        if(triggersSet == null) triggersSet = new List<NamedTrigger>();
        
        Debug.Log("Setting trigger: "+namedTrigger);
        if(triggersSet.Contains(namedTrigger) == false)
        {
            triggersSet.Add(namedTrigger);
        }
    }

    public bool TriggersSet(Trigger[] triggers)
    {
        for (int i = 0; i < triggers.Length; i++)
        {
            Debug.Log("Checking trigger - "+triggers[i].namedTrigger);
            if (!TriggerIsSet(triggers[i]))
            {
                Debug.Log("Trigger is not set");
                return false;
            }
        }

        return true;
    }
    
    public bool TriggersSet(NamedTrigger[] triggers)
    {
        for (int i = 0; i < triggers.Length; i++)
        {
            if (!TriggerIsSet(triggers[i]))
            {
                return false;
            }
        }

        return true;
    }

    public bool TriggerIsSet(Trigger trigger)
    {
        if (trigger.triggerType == TriggerType.PlantOwned)
        {
            return (PlantIsOwned(trigger.plant)) != trigger.triggerMustNotBeSet;
        }
        else if (trigger.triggerType == TriggerType.BookPageOwned)
        {
            return (BookPageIsOwned(trigger.plant)) != trigger.triggerMustNotBeSet;
        }
        else if (trigger.triggerType == TriggerType.ItemOwned)
        {
            if(trigger.triggerMustNotBeSet)
                return (ItemIsOwned(trigger.item)) != trigger.triggerMustNotBeSet;
            else return (ItemIsOwned(trigger.item)) != trigger.triggerMustNotBeSet || (ItemHasBeenUsed(trigger.item) != trigger.triggerMustNotBeSet);
        }
        else if (trigger.triggerType == TriggerType.NamedTrigger)
        {
            return triggersSet.Contains(trigger.namedTrigger) != trigger.triggerMustNotBeSet;
        }
        else if (trigger.triggerType == TriggerType.PlantIdentified)
        {
            return PlantHasBeenIdentified(trigger.plant) != trigger.triggerMustNotBeSet;
        }

        return false;
    }

    public bool TriggerIsSet(NamedTrigger trigger)
    {
        return triggersSet.Contains(trigger);
    }

    public void AddPendingRewards(EventOption option)
    {
        pendingRewards = new PendingRewards();
        for (int i = 0; i < option.rewards.plants.Length; i++)
        {
            pendingRewards.plantIDs.Add(option.rewards.plants[i].plantID);
        }
        for (int i = 0; i < option.rewards.plant_BookPages.Length; i++)
        {
            pendingRewards.pageIDs.Add(option.rewards.plant_BookPages[i].plantID);
        }
        for (int i = 0; i < option.rewards.deskItems.Length; i++)
        {
            pendingRewards.deskItemIDs.Add(option.rewards.deskItems[i].itemID);
        }

        for (int i = 0; i < option.triggersToSet.Length; i++)
        {
            pendingRewards.triggersToSet.Add(option.triggersToSet[i]);
        }

        if (option.rewards.unlockLab)
        {
            pendingRewards.unlockLab = true;
        }
    }

    public void OnRewardsCollected()
    {
        Debug.Log("Clear pending rewards");
        pendingRewards = null;
    }
}
