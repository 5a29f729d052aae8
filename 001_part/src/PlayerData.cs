using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The save game: everything the player has done, written with BinaryFormatter to files under
/// Application.persistentDataPath. A save slot holds one file per day reached
/// ("Slot{slot}_Day{day}.gd", written at the start of that day) and one autosave
/// ("Slot{slot}_Autosave.gd", written whenever the game autosaves). currentSave (the older code calls
/// it instance) is the save being played.
/// </summary>
[Serializable]
public class PlayerData
{
    private const int totalSaveSlots = 3;
    private const string fileExtension = ".gd";

    private static PlayerData _instance;

    /// <summary>
    /// Raised for each trigger that becomes set.
    /// </summary>
    public static event Action<NamedTrigger> onTriggerSet;

    public int version;
    public long gameID;
    public int slotID;
    public DateTime timeStamp;
    /// <summary>
    /// The file this save was read from; null for a save never read from disk.
    /// </summary>
    [NonSerialized] public string filePath;
    /// <summary>
    /// How many files the slot holds; set only on the saves GetSaveSlots returns.
    /// </summary>
    [NonSerialized] public int numberOfSaves;

    public string currentScene = SceneNames.Main;
    public bool hasSeenIntro;
    public int currentDayIndex { get; private set; }
    public bool dayHasEnded;
    public int prevVisitIndex = -1;
    public int currentVisitIndex = -1;
    public bool visitIsActive;
    public CameraMode currentCameraMode;

    public float currentDread;
    public float currentExploreTokens;
    public int totalGameOvers;
    public int miniGameDifficultyModifier;

    public bool exploreActivated;
    public bool mapEventIsActive;
    public string lastMapEventID;
    public int mapSpriteIndex;

    public int currentClockCycleIndex;
    public bool clockShowingFrontFace = true;
    public int clueCardsSolved;
    public bool hasNewCharacterInBios;
    public string mostRecentlyEncounteredCharacterID;
    public bool hasUsedHint;

    public List<SavedItem> itemsOwned { get; private set; } = new List<SavedItem>();
    public List<SavedItem> usedItems { get; private set; } = new List<SavedItem>();
    public List<string> itemBookPagesOwned { get; private set; } = new List<string>();
    private List<string> triggersSet = new List<string>();
    private List<string> tooltipsSeen = new List<string>();
    private List<string> charactersEncountered = new List<string>();
    private List<SavedPosition> savedPositions = new List<SavedPosition>();
    private Dictionary<string, int> currentPages = new Dictionary<string, int>();
    private Dictionary<string, VaultSetup> vaultSetups = new Dictionary<string, VaultSetup>();

    public string currentGridRef = "";
    public List<SavedPlant> plantsOwned { get; private set; } = new List<SavedPlant>();
    public List<int> bookPagesOwned { get; private set; } = new List<int>();
    private List<SavedDeskItem> deskItemsOwned = new List<SavedDeskItem>();
    private List<SavedDeskItem> usedDeskItems = new List<SavedDeskItem>();
    private List<string> areasTickedOff = new List<string>();
    public PendingRewards pendingRewards;
    public bool acceptAnyPlantCheatEnabled;
    public bool gameFinished;
    public bool hasLabelled;
    public bool hasStartedGame;
    public bool drawerHasBeenOpened;
    public bool viewingDeviceHasBeenActivated;
    public bool labHasBeenUnlocked;
    public bool labHasBeenVisited;
    public int totalPlantsIdentified;
    public int currentTipIndex;
    public int timesFailed;

    public PlayerData()
    {
        version = GlobalReferences.version;
        gameID = DateTime.Now.Ticks;
    }

    public static PlayerData currentSave => instance;

    /// <summary>
    /// Without a loaded save, a fresh one in the first empty slot is started.
    /// </summary>
    public static PlayerData instance
    {
        get
        {
            if (_instance == null) _instance = new PlayerData { slotID = FirstEmptySlot() };
            return _instance;
        }
    }

    /// <summary>
    /// The older name of currentDread.
    /// </summary>
    public float currentDreadTokens
    {
        get => currentDread;
        set => currentDread = value;
    }

    // ---------------------------------------------------------------- Save files

    private static string SlotPrefix(int slotID) => "Slot" + slotID + "_";
    private static string AutosavePath(int slotID) => Path.Combine(Application.persistentDataPath, SlotPrefix(slotID) + "Autosave" + fileExtension);
    private static string DayPath(int slotID, int dayIndex) => Path.Combine(Application.persistentDataPath, SlotPrefix(slotID) + "Day" + (dayIndex + 1) + fileExtension);

    private static IEnumerable<string> SlotFiles(int slotID)
    {
        if (!Directory.Exists(Application.persistentDataPath)) return Enumerable.Empty<string>();
        return Directory.EnumerateFiles(Application.persistentDataPath, SlotPrefix(slotID) + "*" + fileExtension);
    }

    /// <summary>
    /// Null when the file is missing, unreadable or older than the oldest version still loaded.
    /// </summary>
    private static PlayerData ReadSave(string path)
    {
        if (!File.Exists(path)) return null;
        try
        {
            using (FileStream file = File.Open(path, FileMode.Open, FileAccess.Read))
            {
                PlayerData data = (PlayerData)new BinaryFormatter().Deserialize(file);
                if (data.version < GlobalReferences.minSaveVersion) return null;
                data.filePath = path;
                return data;
            }
        }
        catch (Exception e)
        {
            Debug.Log("ERROR LOADING SAVE, IGNORING: " + path + " (" + e.Message + ")");
            return null;
        }
    }

    private static void Write(string path)
    {
        Debug.Log("Save data for game " + instance.gameID + " to " + path);
        instance.timeStamp = DateTime.Now;
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream file = File.Create(path))
        {
            new BinaryFormatter().Serialize(file, instance);
        }
        instance.filePath = path;
    }

    public static void Autosave()
    {
        Write(AutosavePath(instance.slotID));
    }

    /// <summary>
    /// Writes the day save of the current day, replacing an earlier one of the same day.
    /// </summary>
    public static void SaveUserData()
    {
        Write(DayPath(instance.slotID, instance.currentDayIndex));
    }

    public static bool SaveExists()
    {
        for (int i = 0; i < totalSaveSlots; i++)
        {
            if (SlotFiles(i).Any()) return true;
        }
        return false;
    }

    public static void DeleteSaveFilesForSlot(int slotID)
    {
        foreach (string path in SlotFiles(slotID).ToList())
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// One entry per slot, by slot number: the slot's latest save with numberOfSaves set, or null
    /// for an empty slot.
    /// </summary>
    public static List<PlayerData> GetSaveSlots()
    {
        List<PlayerData> slots = new List<PlayerData>();
        for (int i = 0; i < totalSaveSlots; i++)
        {
            List<PlayerData> saves = SlotFiles(i).Select(ReadSave).Where(x => x != null).ToList();
            PlayerData latest = saves.OrderByDescending(x => x.timeStamp).FirstOrDefault();
            if (latest != null)
            {
                latest.slotID = i;
                latest.numberOfSaves = saves.Count;
            }
            slots.Add(latest);
        }
        return slots;
    }

    /// <summary>
    /// The slot's day saves (not its autosave), in no particular order.
    /// </summary>
    public static List<PlayerData> GetSlotDays(int slotID)
    {
        string autosave = AutosavePath(slotID);
        return SlotFiles(slotID).Where(x => x != autosave).Select(ReadSave).Where(x => x != null).ToList();
    }

    public static PlayerData GetSlotAutosave(int slotID)
    {
        return ReadSave(AutosavePath(slotID));
    }

    /// <summary>
    /// The most recently written autosave of any slot, or null.
    /// </summary>
    public static PlayerData GetLatestAutosave()
    {
        PlayerData latest = null;
        for (int i = 0; i < totalSaveSlots; i++)
        {
            PlayerData save = GetSlotAutosave(i);
            if (save != null && (latest == null || save.timeStamp > latest.timeStamp)) latest = save;
        }
        return latest;
    }

    /// <summary>
    /// Every save of every slot.
    /// </summary>
    public static List<PlayerData> GetAllUserSaves()
    {
        List<PlayerData> saves = new List<PlayerData>();
        for (int i = 0; i < totalSaveSlots; i++)
        {
            saves.AddRange(SlotFiles(i).Select(ReadSave).Where(x => x != null));
        }
        return saves;
    }

    /// <summary>
    /// Continues from the latest autosave; with none the current save goes on.
    /// </summary>
    public static void LoadLatestAutosave()
    {
        Load(GetLatestAutosave() ?? instance);
    }

    public static void Load(PlayerData data)
    {
        _instance = data;
    }

    /// <summary>
    /// A new game from the older title screen: a fresh save that begins in the older shop scene.
    /// </summary>
    public static void NewGame()
    {
        Debug.Log("________________________________________NEW GAME________________________________________");
        _instance = new PlayerData { slotID = FirstEmptySlot(), currentScene = "Main" };
    }

    /// <summary>
    /// Slot 0 when every slot holds saves.
    /// </summary>
    private static int FirstEmptySlot()
    {
        for (int i = 0; i < totalSaveSlots; i++)
        {
            if (!SlotFiles(i).Any()) return i;
        }
        return 0;
    }

    // ---------------------------------------------------------------- Days

    public void NewDay()
    {
        currentDayIndex++;
        prevVisitIndex = -1;
        currentVisitIndex = -1;
        visitIsActive = false;
        dayHasEnded = false;
        currentExploreTokens = 10;
        currentDread = 0;
    }

    // ---------------------------------------------------------------- Triggers

    public void SetNamedTrigger(NamedTrigger namedTrigger)
    {
        if (namedTrigger == null || triggersSet.Contains(namedTrigger.name)) return;
        Debug.Log("Setting trigger: " + namedTrigger.name);
        triggersSet.Add(namedTrigger.name);
        onTriggerSet?.Invoke(namedTrigger);
    }

    public void SetNamedTriggers(NamedTrigger[] namedTriggers)
    {
        for (int i = 0; i < namedTriggers.Length; i++) SetNamedTrigger(namedTriggers[i]);
    }

    public void UnsetNamedTriggers(NamedTrigger[] namedTriggers)
    {
        for (int i = 0; i < namedTriggers.Length; i++)
        {
            if (namedTriggers[i] != null) triggersSet.Remove(namedTriggers[i].name);
        }
    }

    public bool TriggerIsSet(NamedTrigger trigger)
    {
        return trigger != null && triggersSet.Contains(trigger.name);
    }

    /// <summary>
    /// A plain Trigger asset checks the save by its triggerType; triggerMustNotBeSet inverts it.
    /// </summary>
    public bool TriggerIsSet(Trigger trigger)
    {
        if (trigger is NamedTrigger) return TriggerIsSet(trigger as NamedTrigger);

        bool result;
        switch (trigger.triggerType)
        {
            case TriggerType.NamedTrigger: result = TriggerIsSet(trigger.namedTrigger); break;
            case TriggerType.PlantOwned: result = PlantIsOwned(trigger.plant); break;
            case TriggerType.BookPageOwned: result = BookPageIsOwned(trigger.plant); break;
            case TriggerType.ItemOwned: result = ItemIsOwned(trigger.item) || ItemHasBeenUsed(trigger.item); break;
            case TriggerType.PlantIdentified: result = PlantHasBeenIdentified(trigger.plant.plantID); break;
            default: result = false; break;
        }
        return result != trigger.triggerMustNotBeSet;
    }

    public bool TriggersSet(Trigger[] triggers)
    {
        return triggers == null || triggers.All(TriggerIsSet);
    }

    public bool TriggersSet(NamedTrigger[] triggers)
    {
        return triggers == null || triggers.All(TriggerIsSet);
    }

    public bool TriggersSet(TriggerCheck[] checks)
    {
        return checks == null || checks.All(x => x.PassesCheck());
    }

    // ---------------------------------------------------------------- Items

    public SavedItem GetSavedItem(string itemID)
    {
        return itemsOwned.Find(x => x.ID == itemID) ?? usedItems.Find(x => x.ID == itemID);
    }

    public SavedItem GetSavedItem(ItemData itemData) => GetSavedItem(itemData.ID);

    public bool ItemSaveExists(string itemID) => GetSavedItem(itemID) != null;

    public void AddItem(string itemID)
    {
        if (!ItemIsOwned(itemID)) itemsOwned.Add(new SavedItem(itemID));
    }

    public void AddItem(string itemID, Vector2 localPos)
    {
        AddItem(itemID);
        GetSavedItem(itemID).SetLocalPos(localPos);
    }

    /// <summary>
    /// Marks an owned item as seen by the player, so it is restored in the shop.
    /// </summary>
    public void FindItem(string itemID)
    {
        SavedItem savedItem = itemsOwned.Find(x => x.ID == itemID);
        if (savedItem != null) savedItem.found = true;
    }

    /// <summary>
    /// The item is used up: it leaves the owned items but keeps its record among the used ones.
    /// </summary>
    public void UseItem(string itemID)
    {
        SavedItem savedItem = itemsOwned.Find(x => x.ID == itemID);
        if (savedItem == null) return;
        itemsOwned.Remove(savedItem);
        usedItems.Add(savedItem);
    }

    public bool ItemIsOwned(string itemID) => itemsOwned.Exists(x => x.ID == itemID);

    /// <summary>
    /// A desk item (itemID of 0 or more) is looked up among the desk items.
    /// </summary>
    public bool ItemIsOwned(ItemData itemData) => itemData.itemID >= 0 ? ItemIsOwned(itemData.itemID) : ItemIsOwned(itemData.ID);

    public bool ItemHasBeenUsed(ItemData itemData) => itemData.itemID >= 0 ? ItemHasBeenUsed(itemData.itemID) : usedItems.Exists(x => x.ID == itemData.ID);

    public bool ItemHasBeenFound(string itemID)
    {
        SavedItem savedItem = GetSavedItem(itemID);
        return savedItem != null && savedItem.found;
    }

    public bool ItemHasBeenFound(ItemData itemData) => ItemHasBeenFound(itemData.ID);

    public bool ItemHasBeenIdentified(ItemData itemData)
    {
        SavedItem savedItem = GetSavedItem(itemData);
        return savedItem != null && savedItem.identified;
    }

    /// <summary>
    /// With auto-labelling on, the label gets the item's name.
    /// </summary>
    public void OnItemIdentified(Item item)
    {
        SavedItem savedItem = GetSavedItem(item.itemData);
        if (savedItem == null) return;
        savedItem.identified = true;
        if (PlayerPrefManager.Instance.playerPrefData.autoLabelling)
        {
            savedItem.label.labelText = LocalizationHandler.GetLocalizedString(item.itemData.itemName);
        }
    }

    public void UpdateLabelText(string itemID, string text) => GetSavedItem(itemID).label.labelText = text;
    public void UpdateLabelColour(string itemID, string colourID) => GetSavedItem(itemID).label.colourID = colourID;
    public void UpdateLabelShape(string itemID, string shapeID) => GetSavedItem(itemID).label.shapeID = shapeID;
    public void UpdateLabelIcon(string itemID, string iconID) => GetSavedItem(itemID).label.iconID = iconID;

    /// <summary>
    /// Pages are kept in the order of allItems.
    /// </summary>
    public void OnItemBookPageCollected(string itemID, AllItems allItems)
    {
        if (itemBookPagesOwned.Contains(itemID)) return;
        itemBookPagesOwned.Add(itemID);
        itemBookPagesOwned = itemBookPagesOwned.OrderBy(allItems.IndexOf).ToList();
    }

    public int GetItemBookPageIndex(ItemData itemData) => itemBookPagesOwned.IndexOf(itemData.ID);

    // ---------------------------------------------------------------- Other saved state

    public SavedPosition GetSavedPosition(string ID) => savedPositions.Find(x => x.ID == ID);

    public void SavePosition(string ID, Vector2 localPos)
    {
        SavedPosition savedPosition = GetSavedPosition(ID);
        if (savedPosition == null) savedPositions.Add(new SavedPosition(ID, localPos));
        else savedPosition.SetLocalPos(localPos);
    }

    /// <summary>
    /// 0 for a book never turned.
    /// </summary>
    public int GetCurrentPage(string bookID) => currentPages.TryGetValue(bookID, out int page) ? page : 0;

    public void SetCurrentPage(string bookID, int page) => currentPages[bookID] = page;

    /// <summary>
    /// A vault not seen before starts with a new, closed setup.
    /// </summary>
    public VaultSetup GetVaultSetup(string vaultID)
    {
        if (!vaultSetups.TryGetValue(vaultID, out VaultSetup setup))
        {
            setup = new VaultSetup();
            vaultSetups.Add(vaultID, setup);
        }
        return setup;
    }

    public bool HasSeenTooltip(TooltipData tooltipData) => tooltipsSeen.Contains(tooltipData.ID);

    public void SeeTooltip(TooltipData tooltipData)
    {
        if (!HasSeenTooltip(tooltipData)) tooltipsSeen.Add(tooltipData.ID);
    }

    public void UnSeeTooltip(TooltipData tooltipData) => tooltipsSeen.Remove(tooltipData.ID);

    public bool HasEncounteredCharacter(CharacterData characterData) => charactersEncountered.Contains(characterData.ID);

    public bool HasEncounteredAnyCharacter() => charactersEncountered.Count > 0;

    public void EncounterCharacter(CharacterData characterData)
    {
        mostRecentlyEncounteredCharacterID = characterData.ID;
        if (!HasEncounteredCharacter(characterData)) charactersEncountered.Add(characterData.ID);
    }

    // ---------------------------------------------------------------- Older plants, pages and desk items

    public bool PlantIsOwned(PlantData plant) => PlantIsOwned(plant.plantID);

    public bool PlantIsOwned(int plantID) => plantsOwned.Exists(x => x.ID == plantID);

    public SavedPlant GetSavedPlant(int plantID) => plantsOwned.Find(x => x.ID == plantID);

    public void OnPlantCollected(int plantID)
    {
        if (!PlantIsOwned(plantID)) plantsOwned.Add(new SavedPlant(plantID));
    }

    public void UpdatePlantInfo(int plantID, int shelfID, Vector3 localShelfPos)
    {
        SavedPlant savedPlant = GetSavedPlant(plantID);
        if (savedPlant == null) return;
        savedPlant.shelfID = shelfID;
        savedPlant.localShelfPos = new MyVec2(localShelfPos);
    }

    public bool PlantHasBeenIdentified(int plantID)
    {
        SavedPlant savedPlant = GetSavedPlant(plantID);
        return savedPlant != null && savedPlant.identified;
    }

    /// <summary>
    /// Elixirs are not counted among the plants identified. With auto-labelling on, the plant's
    /// label gets its name.
    /// </summary>
    public void OnPlantIdentified(Plant plantUsed)
    {
        SavedPlant savedPlant = GetSavedPlant(plantUsed.plantData.plantID);
        if (savedPlant == null)
        {
            Debug.Log("OnPlantIdentified ERROR, plant not owned: " + plantUsed.plantData.plantID);
            return;
        }
        SetPlantIdentified_OnlyUseForOldSaves(plantUsed.plantData);
        if (PlayerPrefManager.Instance.playerPrefData.autoLabelling)
        {
            savedPlant.label = plantUsed.plantData.localisedPlantName;
            plantUsed.OnUpdatedLabel();
            hasLabelled = true;
        }
    }

    public void SetPlantIdentified_OnlyUseForOldSaves(PlantData plantData)
    {
        SavedPlant savedPlant = GetSavedPlant(plantData.plantID);
        if (savedPlant == null) return;
        if (!(plantData is ElixirData) && !savedPlant.identified) totalPlantsIdentified++;
        savedPlant.identified = true;
    }

    public void SetPlantNOTIdentified_OnlyUseForOldSaves(PlantData plantData)
    {
        SavedPlant savedPlant = GetSavedPlant(plantData.plantID);
        if (savedPlant != null) savedPlant.identified = false;
    }

    public bool BookPageIsOwned(PlantData plant) => bookPagesOwned.Contains(plant.plantID);

    /// <summary>
    /// Pages are kept in the alphabetical order of the plant names.
    /// </summary>
    public void OnBookPageCollected(int plantID, AllPlantData allPlants)
    {
        if (!bookPagesOwned.Contains(plantID)) bookPagesOwned.Add(plantID);
        bookPagesOwned = bookPagesOwned.OrderBy(x => allPlants.GetPlantByID(x).localisedPlantName).ToList();
    }

    /// <summary>
    /// -1 past the last page.
    /// </summary>
    public int GetOwnedBookPagePlantIndexAt(int pageIndex)
    {
        return pageIndex >= 0 && pageIndex < bookPagesOwned.Count ? bookPagesOwned[pageIndex] : -1;
    }

    public bool ItemIsOwned(int itemID) => deskItemsOwned.Exists(x => x.ID == itemID);

    public bool ItemHasBeenUsed(int itemID) => usedDeskItems.Exists(x => x.ID == itemID);

    public SavedDeskItem GetSavedItem(int itemID) => deskItemsOwned.Find(x => x.ID == itemID);

    public void OnItemCollected(int itemID)
    {
        Debug.Log("Collected item " + itemID);
        if (!ItemIsOwned(itemID)) deskItemsOwned.Add(new SavedDeskItem(itemID));
    }

    public void OnItemUsedUp(int itemID)
    {
        SavedDeskItem savedItem = GetSavedItem(itemID);
        if (savedItem == null) return;
        deskItemsOwned.Remove(savedItem);
        usedDeskItems.Add(savedItem);
    }

    public void UpdateItemInfo(int itemID, Vector2 localPos, int areaID)
    {
        SavedDeskItem savedItem = GetSavedItem(itemID);
        if (savedItem == null) return;
        savedItem.parentID = areaID;
        savedItem.localPos = new MyVec2(localPos);
    }

    public void TickOffArea(string gridRef)
    {
        if (!areasTickedOff.Contains(gridRef)) areasTickedOff.Add(gridRef);
    }

    public bool ItemLeadsSomwhere(ItemData itemData)
    {
        return !string.IsNullOrWhiteSpace(itemData.leadsToGridRef) || (itemData.secondaryGridRefs != null && itemData.secondaryGridRefs.Length > 0);
    }

    /// <summary>
    /// True when the area the item leads to, or any of its secondary areas, is ticked off.
    /// </summary>
    public bool AreaHasBeenVisited(ItemData itemData)
    {
        if (!string.IsNullOrWhiteSpace(itemData.leadsToGridRef) && areasTickedOff.Contains(itemData.leadsToGridRef)) return true;
        return itemData.secondaryGridRefs != null && itemData.secondaryGridRefs.Any(areasTickedOff.Contains);
    }

    public void AddPendingRewards(EventOption option)
    {
        pendingRewards = new PendingRewards();
        pendingRewards.plantIDs.AddRange(option.rewards.plants.Select(x => x.plantID));
        pendingRewards.pageIDs.AddRange(option.rewards.plant_BookPages.Select(x => x.plantID));
        pendingRewards.deskItemIDs.AddRange(option.rewards.deskItems.Select(x => x.itemID));
        pendingRewards.triggersToSet.AddRange(option.triggersToSet.Select(x => x.name));
        pendingRewards.unlockLab = option.rewards.unlockLab;
    }

    public void OnRewardsCollected()
    {
        Debug.Log("Clear pending rewards");
        pendingRewards = null;
    }
}
