/*
 * Keeps one player's progress in memory and stores it as BinaryFormatter files under
 * Application.persistentDataPath, named by slot and day. The static instance (also reached as
 * currentSave) is the single live save: it is created lazily in the first empty slot, replaced by
 * NewGame or Load, and written by Autosave, SaveUserData and SaveUserDataDayEnd, each of which
 * stamps timeStamp first. The slot queries read through ReadSave, which drops unreadable and
 * too-old files, and GetSaveSlots and GetLatestAutosave then choose by that timestamp. The
 * instance methods record ownership, identification, positions, labels and triggers, and
 * TriggerIsSet answers game conditions from that recorded state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The save game: everything the player has done, written with BinaryFormatter to files under
/// Application.persistentDataPath. A save slot holds one file per day reached
/// ("Slot{slot}_Day{day}.gd", written at the start of that day, and "Slot{slot}_Day{day}_End.gd"
/// from SaveUserDataDayEnd) and one autosave ("Slot{slot}_Autosave.gd", written whenever the game
/// autosaves). currentSave (the older code calls it instance) is the save being played.
/// </summary>
[Serializable]
public class PlayerData
{
    /// <summary>
    /// Slots are numbered 0 to 2; the scans in SaveExists, GetSaveSlots, GetLatestAutosave and
    /// FirstEmptySlot all run over this range.
    /// </summary>
    private const int totalSaveSlots = 3;
    /// <summary>
    /// Every save file ends in this extension; SlotFiles matches on it and GetAllUserSaves lists
    /// every such file in the folder.
    /// </summary>
    private const string fileExtension = ".gd";

    /// <summary>
    /// Backing store for instance; null until the instance getter, NewGame or Load fills it.
    /// </summary>
    private static PlayerData _instance;

    public const string Scene_Menu      = "Titles";
    public const string Scene_Main      = "Main";
    public const string Scene_EndOfDay  = "EndOfDay";
    public const string Scene_Diary     = "EndOfGame_Diary";
    public const string Scene_EndOfGame = "EndOfGame";
    public const string Scene_GameOver  = "GameOver";

    /// <summary>
    /// Raised for each trigger that becomes set.
    /// </summary>
    public static event Action<NamedTrigger> onTriggerSet;
    
    public string currentGridRef = "";
    public string currentScene = SceneNames.Main;
    public string filePath;
    /// <summary>
    /// Set from GlobalReferences.version when created; ReadSave and the loaders reject files whose
    /// stored version is below GlobalReferences.minSaveVersion.
    /// </summary>
    public int version;
    /// <summary>
    /// Ticks of the creation time, logged on each write.
    /// </summary>
    public long gameID;
    public int slotID;
    /// <summary>
    /// Set just before each write; the newest save of a slot and the newest autosave are chosen by
    /// it.
    /// </summary>
    public DateTime timeStamp;
    /// <summary>
    /// How many files the slot holds; set only on the saves GetSaveSlots returns.
    /// </summary>
    [NonSerialized] public int numberOfSaves;
    
    /// <summary>
    /// Both visit indices are -1 when no visit has happened this day; NewDay puts them back to -1.
    /// </summary>
    public int prevVisitIndex = -1;
    public int currentVisitIndex = -1;
    public bool visitIsActive;
    public CameraMode currentCameraMode;
    
    /// <summary>
    /// BinaryFormatter writes the whole object graph, including these auto-property backing fields
    /// and the private collections below, so each type stored here must be serialisable.
    /// </summary>
    public List<SavedPlant> plantsOwned { get; private set; }
    public List<int> bookPagesOwned { get; private set; }
    public List<SavedDeskItem> deskItemsOwned { get; private set; }
    public List<SavedDeskItem> usedDeskItems { get; private set; }
    public List<string> triggersSet { get; private set; }
    public List<string> areasTickedOff { get; private set; }
    /// <summary>
    /// Zero-based: index 0 appears as Day1 in file names.
    /// </summary>
    public int currentDayIndex { get; private set; }
    /// <summary>
    /// Rewards chosen in an event but not yet handed out; null on a fresh save and after
    /// OnRewardsCollected.
    /// </summary>
    public PendingRewards pendingRewards;

    /// <summary>
    /// These collections get field initialisers, while the lists above are filled by SetInitialData
    /// from the constructor.
    /// </summary>
    public List<SavedItem> itemsOwned { get; private set; } = new List<SavedItem>();
    public List<SavedItem> usedItems { get; private set; } = new List<SavedItem>();
    public List<string> itemBookPagesOwned { get; private set; } = new List<string>();
    private List<string> tooltipsSeen = new List<string>();
    private List<string> charactersEncountered = new List<string>();
    private List<SavedPosition> savedPositions = new List<SavedPosition>();
    /// <summary>
    /// Page each book was left open at, keyed by book ID.
    /// </summary>
    private Dictionary<string, int> currentPages = new Dictionary<string, int>();
    /// <summary>
    /// Per-vault state keyed by vault ID, added on first request by GetVaultSetup.
    /// </summary>
    private Dictionary<string, VaultSetup> vaultSetups = new Dictionary<string, VaultSetup>();
    
    public bool acceptAnyPlantCheatEnabled;
    public bool finalVisitHasOccurred;
    public bool gameFinished;
    public bool hasLabelled;
    public bool hasStartedGame;
    public bool postGameFinished;
    public bool characterBiosAvailable;
    public bool hasSeenIntro;
    public bool dayHasEnded;

    public bool exploreHasBeenActivated;
    public bool drawerHasBeenOpened;
    public bool viewingDeviceHasBeenActivated;
    public bool boxHasBeenOpened;
    public bool labHasBeenUnlocked;
    public bool labHasBeenVisited;

    public bool exploreActivated;
    public bool mapEventIsActive;
    public string lastMapEventID;
    public int mapSpriteIndex;
    
    public float currentExploreTokens;
    public float currentDreadTokens;
    
    public int totalPlantsIdentified;

    public bool hasUsedHint;
    
    public int currentTipIndex;

    public int timesFailed;
    public bool gameOvered;
    public int totalGameOvers;
    public int miniGameDifficultyModifier;

    public int currentClockCycleIndex;
    public bool clockShowingFrontFace = true;
    public int clueCardsSolved;
    public bool hasNewCharacterInBios;
    public string mostRecentlyEncounteredCharacterID;

    public PlayerData()
    {
        // Gives a new save its version, a new gameID and empty ownership lists; a deserialised
        // save carries the values stored in its file.
        SetInitialData();
    }

    /// <summary>
    /// The newer name of currentDreadTokens.
    /// </summary>
    public float currentDread
    {
        // Both names read and write the same field, so they stay in step and only
        // currentDreadTokens is stored.
        get => currentDreadTokens;
        set => currentDreadTokens = value;
    }

    private static string SlotPrefix(int slotID) => "Slot" + slotID + "_";

    private static IEnumerable<string> SlotFiles(int slotID)
    {
        // The pattern covers the slot's day files and its autosave alike, e.g. Slot0_Day2.gd,
        // Slot0_Day2_End.gd and Slot0_Autosave.gd.
        return Directory.EnumerateFiles(Application.persistentDataPath, SlotPrefix(slotID) + "*" + fileExtension);
    }

    private static string AutosaveFilePath(int slotID)
    {
        return Path.Combine(Application.persistentDataPath, SlotPrefix(slotID) + "Autosave" + fileExtension);
    }

    private static string NewFilePath()
    {
        // Uses the live save's day and slot at the moment of writing.
        return FilePathForDay(instance.currentDayIndex, instance.slotID);
    }
    private static string EndOfDayFilePath()
    {
        return FilePathForDayEnd((instance.currentDayIndex), instance.slotID);
    }

    private static string FilePathForDay(int dayIndex, int slotID)
    {
        // The day number in the name is dayIndex + 1: dayIndex 4 in slot 2 gives Slot2_Day5.gd.
        return Path.Combine(Application.persistentDataPath, SlotPrefix(slotID) + "Day" + (dayIndex + 1) + fileExtension);
    }

    private static string FilePathForDayEnd(int dayIndex, int slotID)
    {
        // Same numbering with an _End suffix: dayIndex 0 in slot 1 gives Slot1_Day1_End.gd.
        return Path.Combine(Application.persistentDataPath, SlotPrefix(slotID) + "Day" + (dayIndex + 1) + "_End" + fileExtension);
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
                // The cast throws if the file holds some other type; like any read error, that is
                // caught below.
                PlayerData data = (PlayerData)new BinaryFormatter().Deserialize(file);
                if (data.version < GlobalReferences.minSaveVersion) return null;
                // The stored filePath is overwritten with the path actually read.
                data.filePath = path;
                return data;
            }
        }
        catch (Exception e)
        {
            // Errors are only logged, so one bad file doesn't stop a scan over the rest.
            Debug.Log("ERROR LOADING SAVE, IGNORING: " + path + " (" + e.Message + ")");
            return null;
        }
    }

    public static bool SaveExists()
    {
        for (int i = 0; i < totalSaveSlots; i++)
        {
            // Any file with the slot prefix counts, an autosave or a file that would fail to load
            // included.
            if (SlotFiles(i).Any()) return true;
        }
        return false;
    }

    public static void DeleteSaveFilesForSlot(int slotID)
    {
        // The listing is materialised first, so the deletions happen only after enumeration of the
        // folder has finished.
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
            // The autosave is among these files, so it can be the latest entry and counts towards
            // numberOfSaves; files that fail to load count for neither.
            List<PlayerData> saves = SlotFiles(i).Select(ReadSave).Where(x => x != null).ToList();
            // Newest timeStamp wins; FirstOrDefault gives null for a slot with no readable save.
            PlayerData latest = saves.OrderByDescending(x => x.timeStamp).FirstOrDefault();
            if (latest != null)
            {
                // The slot number comes from the file name being scanned and overrides whatever
                // slotID was stored.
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
        string autosave = AutosaveFilePath(slotID);
        // The autosave is left out by comparing full paths with AutosaveFilePath.
        return SlotFiles(slotID).Where(x => x != autosave).Select(ReadSave).Where(x => x != null).ToList();
    }

    public static PlayerData GetSlotAutosave(int slotID)
    {
        // Null when the slot has no readable autosave.
        return ReadSave(AutosaveFilePath(slotID));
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
            // Only a strictly newer save replaces the current pick, so on equal timestamps the
            // lower slot is kept.
            if (save != null && (latest == null || save.timeStamp > latest.timeStamp)) latest = save;
        }
        return latest;
    }

    public static List<PlayerData> GetAllUserSaves()
    {
        Debug.Log("Loading user data");
        var saves = new List<PlayerData>();
        // Every .gd file in the folder is listed, day files and autosaves of all slots alike.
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
                    // Game-overed saves and saves below the minimum version are skipped.
                    if(!data.gameOvered && data.version >= GlobalReferences.minSaveVersion) saves.Add(data);
                }
            }
            catch
            {
                // A failure while reading one file is logged and the loop goes on with the next.
                Debug.Log("ERROR LOADING SAVE, IGNORING");
            }
        }

        return saves;
    }

    /// <summary>
    /// Continues from the latest autosave of any slot; with none the current save goes on.
    /// </summary>
    public static void LoadLatestAutosave()
    {
        var bf = new BinaryFormatter();
        // Without any readable autosave, the current save (created lazily if needed) is reloaded
        // as it is.
        var newData = GetLatestAutosave() ?? instance;

        if (newData.gameOvered)
        {
            // Revert to end of day
            var day_EndPath = FilePathForDay(newData.currentDayIndex, newData.slotID);
            Debug.Log("Autosave is game overed, loading "+day_EndPath+" instead");
            if (File.Exists(day_EndPath))
            {
                var file = File.Open(day_EndPath, FileMode.Open);
                using (file)
                {
                    newData = (PlayerData)bf.Deserialize(file);
                    // A fallback file below the minimum version is replaced by a fresh save kept
                    // in the same slot.
                    if (newData.version < GlobalReferences.minSaveVersion) newData = new PlayerData { slotID = newData.slotID };
                }
            }
            else
            {
                // Without that file, a fresh save starts in the same slot.
                newData = new PlayerData { slotID = newData.slotID };
            }
        }

        // Loading only swaps the in-memory save; nothing is written.
        Load(newData);
    }

    public static void Load(PlayerData data)
    {
        _instance = data;
    }

    public static void Autosave()
    {
        // Writes even for a game-overed save; LoadLatestAutosave deals with that case when
        // reading.
        SaveUserData(AutosaveFilePath(instance.slotID));
    }

    /// <summary>
    /// Writes the day save of the current day, replacing an earlier one of the same day; a
    /// game-overed save is not written.
    /// </summary>
    public static void SaveUserData()
    {
        if (instance.gameOvered) return;
        SaveUserData(NewFilePath());
    }
    
    public static void SaveUserDataDayEnd()
    {
        // Unlike SaveUserData, this writes whatever the value of gameOvered.
        SaveUserData(EndOfDayFilePath());
    }

    private static void SaveUserData(string filePath)
    {
        Debug.Log("Save data for game "+instance.gameID);
        // Stamped before serialising, so the file carries the time of its own write.
        instance.timeStamp = DateTime.Now;
        var bf = new BinaryFormatter();
        // File.Create truncates an existing file, so a second write to the same day and slot
        // replaces the first.
        FileStream file = File.Create(filePath);
        bf.Serialize(file, instance);
        file.Close();
        Debug.Log("Saved locally");
    }

    public static PlayerData currentSave => instance;

    /// <summary>
    /// Without a loaded save, a fresh one in the first empty slot is started.
    /// </summary>
    public static PlayerData instance
    {
        get
        {
            // FirstEmptySlot lists the folder once per slot, so this first access reads the disk.
            if (_instance == null) _instance = new PlayerData { slotID = FirstEmptySlot() };
            return _instance;
        }
    }

    /// <summary>
    /// A new game from the older title screen: a fresh save in the first empty slot that begins in
    /// the older shop scene, owning the starting book pages and desk items (in the middle of the main
    /// desk area). The starting plants are put on the shelves by the shop.
    /// </summary>
    public static void NewGame(StartingData startingData, AllPlantData allPlants)
    {
        Debug.Log("________________________________________NEW GAME________________________________________");
        _instance = new PlayerData { slotID = FirstEmptySlot(), currentScene = Scene_Main };
        // OnBookPageCollected re-sorts after each addition, so the starting pages end up ordered
        // by localised plant name.
        for (int i = 0; i < startingData.startingPages.Length; i++) _instance.OnBookPageCollected(startingData.startingPages[i].plantID, allPlants);
        for (int i = 0; i < startingData.startingItems.Length; i++)
        {
            _instance.OnItemCollected(startingData.startingItems[i].itemID);
            _instance.UpdateItemInfo(startingData.startingItems[i].itemID, Vector2.zero, 0);
        }
    }

    /// <summary>
    /// Slot 0 when every slot holds saves.
    /// </summary>
    private static int FirstEmptySlot()
    {
        for (int i = 0; i < totalSaveSlots; i++)
        {
            // A slot counts as empty only when it has no matching files at all.
            if (!SlotFiles(i).Any()) return i;
        }
        // With all three slots in use, the new save shares slot 0 and replaces its files of the
        // same name when it writes.
        return 0;
    }

    private void SetInitialData()
    {
        version = GlobalReferences.version;
        // Ticks of the local time, so games created at different moments get different IDs.
        gameID = DateTime.Now.Ticks;
        plantsOwned = new List<SavedPlant>();
        bookPagesOwned = new List<int>();
        deskItemsOwned = new List<SavedDeskItem>();
        usedDeskItems = new List<SavedDeskItem>();
        triggersSet = new List<string>();
        areasTickedOff = new List<string>();
    }

    public void ReorderBookPages(AllPlantData plantData)
    {
        // Sorts page plant IDs by localised plant name, e.g. pages named Yarrow then Basil become
        // Basil then Yarrow; GetOwnedBookPagePlantIndexAt indexes this order.
        bookPagesOwned = bookPagesOwned.OrderBy(o => plantData.GetPlantByID(o).localisedPlantName).ToList();
    }

    public void SetStartDay(int day)
    {
        // Only a save still on index 0 is moved: SetStartDay(3) sets index 2, i.e. Day3, while
        // SetStartDay(1) leaves it at 0.
        if (currentDayIndex == 0)
            currentDayIndex = day - 1;
    }

    public void NewDay()
    {
        prevVisitIndex = -1;
        currentVisitIndex = -1;
        currentDayIndex++;
        visitIsActive = false;
        dayHasEnded = false;

        // Each day starts with 10 explore tokens and no dread.
        currentExploreTokens = 10;
        currentDreadTokens = 0;
    }

    public bool PlantIsOwned(PlantData plant)
    {
        return PlantIsOwned(plant.plantID);
    }

    public bool PlantIsOwned(int plantIndex)
    {
        // Membership is decided by PlantIDComparer against a probe record built from the ID.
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

    /// <summary>
    /// A desk item (itemID of 0 or more) is looked up among the desk items, any other item among
    /// the items by ID.
    /// </summary>
    public bool ItemIsOwned(ItemData item)
    {
        // Example: an itemID of 5 checks deskItemsOwned, and an itemID of -1 checks itemsOwned by
        // the string ID.
        return item.itemID >= 0 ? ItemIsOwned(item.itemID) : ItemIsOwned(item.ID);
    }

    public bool ItemIsOwned(int itemIndex)
    {
        return deskItemsOwned.Contains(new SavedDeskItem(itemIndex), new ItemIDComparer());
    }

    public bool ItemHasBeenUsed(ItemData item)
    {
        // Same split as ItemIsOwned: desk items check usedDeskItems, other items check usedItems
        // by string ID.
        return item.itemID >= 0 ? ItemHasBeenUsed(item.itemID) : usedItems.Exists(x => x.ID == item.ID);
    }

    public bool ItemHasBeenUsed(int itemIndex)
    {
        return usedDeskItems.Contains(new SavedDeskItem(itemIndex), new ItemIDComparer());
    }

    public SavedDeskItem GetSavedItem(int itemID)
    {
        // Null when the desk item isn't owned; used-up desk items sit in usedDeskItems and aren't
        // found here.
        return deskItemsOwned.Find(x => x.ID == itemID);
    }

    public SavedPlant GetSavedPlant(int plantID)
    {
        return plantsOwned.Find(x => x.ID == plantID);
    }

    public void UpdatePlantInfo(int plantID, int shelfID, Vector3 localShelfPos)
    {
        var savedPlant = GetSavedPlant(plantID);
        // Plants not owned are ignored.
        if (savedPlant != null)
        {
            savedPlant.shelfID = shelfID;
            savedPlant.localShelfPos = new MyVec2(localShelfPos);
        }
    }

    public void OnPlantIdentified(Plant plantUsed)
    {
        if (plantUsed == null) return;
        var plant = GetSavedPlant(plantUsed.plantData.plantID);
        if (plant == null)
        {
            Debug.Log("OnPlantIdentified ERROR");
            Debug.Log("Plant ID: " + plantUsed.plantData.plantID);
            return;
        }
        // Elixirs and plants already identified don't add to totalPlantsIdentified, so the count
        // rises at most once per plant.
        if (plantUsed.plantData is ElixirData == false && !plant.identified) totalPlantsIdentified++;
        plant.identified = true;
        // Auto-labelling is read from PlayerPrefs; when on, the label gets the localised plant
        // name and the plant is told its label changed.
        if (PlayerPrefs.GetInt(PlayerPrefSetting.AutoLabel.ToString(), 0) == 1 && plantUsed != null)
        {
            plant.label = plantUsed.plantData.localisedPlantName;
            plantUsed.OnUpdatedLabel();
            hasLabelled = true;
        }
    }

    public void SetPlantNOTIdentified_OnlyUseForOldSaves(PlantData plantData)
    {
        // Plants not owned are left alone.
        if (plantsOwned.Contains(new SavedPlant(plantData.plantID), new PlantIDComparer()))
        {
            GetSavedPlant(plantData.plantID).identified = false;
        }
    }
    
    public void SetPlantIdentified_OnlyUseForOldSaves(PlantData plantData)
    {
        // Expects the plant to be owned, since GetSavedPlant returns null otherwise.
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
        // A plant not owned counts as not identified.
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
        // Out-of-range indexes give -1: with 3 pages owned, index 3 returns -1.
        if(pageIndex >= 0 && pageIndex < bookPagesOwned.Count) return bookPagesOwned[pageIndex];
        return -1;
    }
    
    public int GetPageIndex(PlantData plantData)
    {
        // -1 when the page isn't owned.
        return bookPagesOwned.FindIndex(x => x == plantData.plantID);
    }

    public void OnPlantCollected(int plantIndex)
    {
        var plant = new SavedPlant(plantIndex);
        // Duplicates are ignored, so collecting a plant again keeps its shelf, label and
        // identification state.
        if (plantsOwned.Contains(plant, new PlantIDComparer()) == false)
        {
            plantsOwned.Add(plant);
        }
    }

    public void OnBookPageCollected(int plantIndex, AllPlantData allPlants)
    {
        if(bookPagesOwned.Contains(plantIndex) == false)
            bookPagesOwned.Add(plantIndex);
        
        // Re-sorted even when the page was already owned.
        ReorderBookPages(allPlants);
    }

    public void OnItemCollected(int itemIndex)
    {
        Debug.Log("Collected item "+itemIndex);
        var item = new SavedDeskItem(itemIndex);
        // A desk item already owned is not added twice.
        if (deskItemsOwned.Contains(item, new ItemIDComparer()) == false)
            deskItemsOwned.Add(item);
    }

    public void OnItemUsedUp(int itemIndex)
    {
        var item = GetSavedItem(itemIndex);
        if (item != null)
        {
            // The same record moves from owned to used, carrying its position and area; an ID not
            // owned is ignored.
            usedDeskItems.Add(item);
            deskItemsOwned.Remove(item);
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
        // True if the primary grid ref is non-blank or any secondary ref exists; the refs aren't
        // checked against the ticked-off areas.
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
        
        // Visited means the primary ref or any secondary ref is ticked off; a blank primary is
        // skipped.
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
    
    /// <summary>
    /// Triggers are kept by name, so that the save can be written.
    /// </summary>
    public void SetNamedTrigger(NamedTrigger namedTrigger)
    {
        if(triggersSet == null) triggersSet = new List<string>();
        
        Debug.Log("Setting trigger: "+namedTrigger);
        // Null and repeated triggers are ignored, so onTriggerSet fires once per trigger name.
        if(namedTrigger != null && triggersSet.Contains(namedTrigger.name) == false)
        {
            triggersSet.Add(namedTrigger.name);
            onTriggerSet?.Invoke(namedTrigger);
        }
    }

    public void SetNamedTriggers(NamedTrigger[] namedTriggers)
    {
        for (int i = 0; i < namedTriggers.Length; i++) SetNamedTrigger(namedTriggers[i]);
    }

    public void UnsetNamedTriggers(NamedTrigger[] namedTriggers)
    {
        for (int i = 0; i < namedTriggers.Length; i++)
        {
            // Removing raises no event; names that aren't set are ignored.
            if (namedTriggers[i] != null) triggersSet.Remove(namedTriggers[i].name);
        }
    }

    public bool TriggersSet(Trigger[] triggers)
    {
        // Stops at the first unset trigger; an empty array counts as all set.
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

    public bool TriggersSet(TriggerCheck[] checks)
    {
        // A null or empty array passes.
        return checks == null || checks.All(x => x.PassesCheck());
    }

    /// <summary>
    /// A NamedTrigger is checked by name; a plain Trigger asset checks the save by its triggerType,
    /// and triggerMustNotBeSet inverts it.
    /// </summary>
    public bool TriggerIsSet(Trigger trigger)
    {
        if (trigger is NamedTrigger) return TriggerIsSet(trigger as NamedTrigger);

        if (trigger.triggerType == TriggerType.PlantOwned)
        {
            // The != against triggerMustNotBeSet works as an exclusive-or: an owned plant with
            // triggerMustNotBeSet true gives true != true, i.e. false.
            return (PlantIsOwned(trigger.plant)) != trigger.triggerMustNotBeSet;
        }
        else if (trigger.triggerType == TriggerType.BookPageOwned)
        {
            return (BookPageIsOwned(trigger.plant)) != trigger.triggerMustNotBeSet;
        }
        else if (trigger.triggerType == TriggerType.ItemOwned)
        {
            // When the item must not be set, only current ownership counts, so a used-up item
            // passes; otherwise owning it or having used it passes.
            if(trigger.triggerMustNotBeSet)
                return (ItemIsOwned(trigger.item)) != trigger.triggerMustNotBeSet;
            else return (ItemIsOwned(trigger.item)) != trigger.triggerMustNotBeSet || (ItemHasBeenUsed(trigger.item) != trigger.triggerMustNotBeSet);
        }
        else if (trigger.triggerType == TriggerType.NamedTrigger)
        {
            return TriggerIsSet(trigger.namedTrigger) != trigger.triggerMustNotBeSet;
        }
        else if (trigger.triggerType == TriggerType.PlantIdentified)
        {
            return PlantHasBeenIdentified(trigger.plant) != trigger.triggerMustNotBeSet;
        }

        // Trigger types not handled above give false.
        return false;
    }

    public bool TriggerIsSet(NamedTrigger trigger)
    {
        // A null trigger is never set.
        return trigger != null && triggersSet.Contains(trigger.name);
    }

    // ---------------------------------------------------------------- Items

    public SavedItem GetSavedItem(string itemID)
    {
        // Owned records are searched first, then used ones, so both kinds answer label and found
        // queries.
        return itemsOwned.Find(x => x.ID == itemID) ?? usedItems.Find(x => x.ID == itemID);
    }

    public SavedItem GetSavedItem(ItemData itemData) => GetSavedItem(itemData.ID);

    public bool ItemSaveExists(string itemID) => GetSavedItem(itemID) != null;

    public void AddItem(string itemID)
    {
        // Only itemsOwned is checked, so an item that sits in usedItems can be added again as a
        // new owned record.
        if (!ItemIsOwned(itemID)) itemsOwned.Add(new SavedItem(itemID));
    }

    public void AddItem(string itemID, Vector2 localPos)
    {
        AddItem(itemID);
        // The position goes on the owned record, whether just created or already present.
        GetSavedItem(itemID).SetLocalPos(localPos);
    }

    /// <summary>
    /// Marks an owned item as seen by the player, so it is restored in the shop.
    /// </summary>
    public void FindItem(string itemID)
    {
        SavedItem savedItem = itemsOwned.Find(x => x.ID == itemID);
        // Items only in usedItems can't be marked found.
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
        // The moved record keeps its label, found and identified state.
        usedItems.Add(savedItem);
    }

    public bool ItemIsOwned(string itemID) => itemsOwned.Exists(x => x.ID == itemID);

    public bool ItemHasBeenFound(string itemID)
    {
        SavedItem savedItem = GetSavedItem(itemID);
        // Used-up items still answer from their record.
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
        // Here the auto-labelling setting comes from PlayerPrefManager, not from PlayerPrefs as in
        // OnPlantIdentified.
        if (PlayerPrefManager.Instance.playerPrefData.autoLabelling)
        {
            savedItem.label.labelText = LocalizationHandler.GetLocalizedString(item.itemData.itemName);
        }
    }

    /// <summary>
    /// Each of these setters needs a saved record, owned or used, since GetSavedItem returns null
    /// otherwise.
    /// </summary>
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
        // Example: with allItems in the order A, B, C and page C owned, collecting A gives A, C.
        itemBookPagesOwned = itemBookPagesOwned.OrderBy(allItems.IndexOf).ToList();
    }

    /// <summary>
    /// -1 when the page isn't owned.
    /// </summary>
    public int GetItemBookPageIndex(ItemData itemData) => itemBookPagesOwned.IndexOf(itemData.ID);

    // ---------------------------------------------------------------- Other saved state

    public SavedPosition GetSavedPosition(string ID) => savedPositions.Find(x => x.ID == ID);

    public void SavePosition(string ID, Vector2 localPos)
    {
        SavedPosition savedPosition = GetSavedPosition(ID);
        // Inserts on the first save of an ID and updates afterwards, so each ID has one position.
        if (savedPosition == null) savedPositions.Add(new SavedPosition(ID, localPos));
        else savedPosition.SetLocalPos(localPos);
    }

    /// <summary>
    /// 0 for a book never turned.
    /// </summary>
    public int GetCurrentPage(string bookID) => currentPages.TryGetValue(bookID, out int page) ? page : 0;

    /// <summary>
    /// Overwrites any earlier page for the book.
    /// </summary>
    public void SetCurrentPage(string bookID, int page) => currentPages[bookID] = page;

    /// <summary>
    /// A vault not seen before starts with a new, closed setup.
    /// </summary>
    public VaultSetup GetVaultSetup(string vaultID)
    {
        if (!vaultSetups.TryGetValue(vaultID, out VaultSetup setup))
        {
            setup = new VaultSetup();
            // The new setup is stored before it is returned, so changes made to it are kept with
            // the save.
            vaultSetups.Add(vaultID, setup);
        }
        return setup;
    }

    public bool HasSeenTooltip(TooltipData tooltipData) => tooltipsSeen.Contains(tooltipData.ID);

    public void SeeTooltip(TooltipData tooltipData)
    {
        // A tooltip is recorded once, however often it is seen.
        if (!HasSeenTooltip(tooltipData)) tooltipsSeen.Add(tooltipData.ID);
    }

    public void UnSeeTooltip(TooltipData tooltipData) => tooltipsSeen.Remove(tooltipData.ID);

    public bool HasEncounteredCharacter(CharacterData characterData) => charactersEncountered.Contains(characterData.ID);

    public bool HasEncounteredAnyCharacter() => charactersEncountered.Count > 0;

    public void EncounterCharacter(CharacterData characterData)
    {
        // Updated on every encounter, repeat or not, while the list gains each character only
        // once.
        mostRecentlyEncounteredCharacterID = characterData.ID;
        if (!HasEncounteredCharacter(characterData)) charactersEncountered.Add(characterData.ID);
    }

    public void AddPendingRewards(EventOption option)
    {
        // Replaces any earlier pending rewards instead of merging with them.
        pendingRewards = new PendingRewards();
        for (int i = 0; i < option.rewards.plants.Length; i++)
        {
            // Only IDs and trigger names are stored, so the rewards can be written with the save;
            // each rewards array must be non-null.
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
            pendingRewards.triggersToSet.Add(option.triggersToSet[i].name);
        }

        // unlockLab is only ever turned on here, never off.
        if (option.rewards.unlockLab)
        {
            pendingRewards.unlockLab = true;
        }
    }

    public void OnRewardsCollected()
    {
        Debug.Log("Clear pending rewards");
        // Leaves pendingRewards null, as on a fresh save.
        pendingRewards = null;
    }
}
