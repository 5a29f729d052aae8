using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Localization;

/// <summary>
/// Lists the saved days of one slot, newest first, plus its autosave if any.
/// </summary>
public class LoadGameChooseDayMenuModule : MenuModule

{
    [SerializeField] private FlourishHandler flourishHandler;
    [SerializeField] private LoadGameEntry loadGame_Continue;
    [SerializeField] private LoadGameEntry prefab_LoadGame;
    [SerializeField] private RectTransform loadGameContainer;

    public void Init(int slotID)
    {
        PlayerData continueData = PlayerData.GetSlotAutosave(slotID);

        if(continueData == null)
        {
            loadGame_Continue.gameObject.SetActive(false);
        }
        else
        {
            loadGame_Continue.InitContinue(continueData);    
        }

        List<PlayerData> saveSlots = PlayerData.GetSlotDays(slotID);

        // The autosave is listed both as the continue entry and among the days.
        if(continueData != null)//if an autosave exists, add it to the list of save days
        {
            saveSlots.Add(continueData);
        }

        // Sorted ascending by timestamp, then walked backwards, so the newest lands first; e.g.
        // days saved Mon, Tue, Wed appear Wed, Tue, Mon.
        saveSlots.Sort((x,y) => System.DateTime.Compare(x.timeStamp, y.timeStamp));//sort oldest to latest

        for(int i = saveSlots.Count - 1; i >= 0; i--)//Start at end of list for most recent save files, and insert them into the save slot starting from bottom
        {
            // Null entries are skipped rather than shown.
            if(saveSlots[i] == null)
            {
                continue;
            }

            LoadGameEntry entry = Instantiate(prefab_LoadGame, loadGameContainer);
            entry.Init(saveSlots[i], true);

            // Each created entry is registered so the flourish follows it on selection.
            flourishHandler.AddObjectToTrack(entry.GetComponent<SelectHandler>());
        }
    }
}
