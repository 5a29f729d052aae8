/*
 * The top-level load menu. On Start, and again whenever a clear-save button confirms a deletion,
 * it fills the continue entry from the latest autosave and the fixed slot entries from
 * PlayerData's save slots. Clicking any entry or clear-save button disables the overlay's canvas
 * group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class LoadGameMenuModule : MenuModule
{
    [SerializeField] private LoadGameEntry loadGame_Continue;
    [SerializeField] private LoadGameEntry[] loadGameEntries;
    [SerializeField] private ClearSaveButton[] clearSaveButtons;

    private void OnEnable()
    {
        loadGame_Continue.onClicked += DisableCanvas;

        for(int i = 0; i < loadGameEntries.Length; i++)
        {
            loadGameEntries[i].onClicked += DisableCanvas;
        }

        for(int i = 0; i < clearSaveButtons.Length; i++)
        {
            clearSaveButtons[i].onClicked += DisableCanvas;
            clearSaveButtons[i].onConfirmedDelete += RefreshData;
        }
    }

    private void OnDisable()
    {
        loadGame_Continue.onClicked -= DisableCanvas;

        for(int i = 0; i < loadGameEntries.Length; i++)
        {
            loadGameEntries[i].onClicked -= DisableCanvas;
        }

        for(int i = 0; i < clearSaveButtons.Length; i++)
        {
            clearSaveButtons[i].onClicked -= DisableCanvas;
            clearSaveButtons[i].onConfirmedDelete -= RefreshData;
        }
    }

    void DisableCanvas()
    {
        // container is assigned through MenuModule.Init by MenuOverlayContainer.LoadModule, so
        // this module must be loaded through an overlay.
        container.canvasGroupManager.DisableUntilFurtherNotice();
    }

    protected override void Start()
    {
        base.Start();
        RefreshData();
    }

    private void RefreshData()
    {
        PlayerData continueData = PlayerData.GetLatestAutosave();
        if(continueData == null)
        {
            loadGame_Continue.gameObject.SetActive(false);
        }
        else
        {
            loadGame_Continue.InitContinue(continueData);
        }

        List<PlayerData> saves = PlayerData.GetSaveSlots();
        for(int i = 0; i < saves.Count; i++)
        {
            // A null slot gets a new-game entry at index i. A filled slot is placed by its own
            // slotID rather than its list position, while i still picks its numeral.
            // loadGameEntries must therefore cover every index used.
            if(saves[i] == null)
            {
                loadGameEntries[i].Init(i);
            }
            else
            {
                loadGameEntries[saves[i].slotID].Init(i, saves[i], false);
            }
        }
    }
}
