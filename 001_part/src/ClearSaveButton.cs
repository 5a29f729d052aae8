/*
 * Opens a confirmation overlay for deleting the files of the slot given to Init. onClicked fires
 * as soon as the dialog opens. Confirming deletes that slot's files and raises onConfirmedDelete.
 * Both dialog subscriptions end on confirm or on overlay exit.
 */
using UnityEngine;
using UnityEngine.Localization;

public class ClearSaveButton : ButtonClickHandler
{
    [SerializeField] private LocalizedString areYouSureTitle;
    [SerializeField] private MenuOverlayContainer prefab_MenuOverlay;
    [SerializeField] private AreYouSure prefab_AreYouSure;

    public event System.Action onClicked;

    private int slotID;
    private MenuOverlayContainer menuOverlay;
    private AreYouSure areYouSure;
    public event System.Action onConfirmedDelete;

    public void Init(int _slotID)
    {
        slotID = _slotID;
    }
    
    protected override void OnClick()
    {
        menuOverlay = Instantiate(prefab_MenuOverlay);
        areYouSure = menuOverlay.LoadModule(prefab_AreYouSure, areYouSureTitle, 1800f) as AreYouSure;

        areYouSure.onYes += OnConfirmed;
        menuOverlay.onExit += OnCancelQuit;

        onClicked?.Invoke();
    }

    private void RemoveListeners()
    {
        areYouSure.onYes -= OnConfirmed;
        menuOverlay.onExit -= OnCancelQuit;
    }

    private void OnConfirmed()
    {
        // Removing the exit listener here means the overlay exit that follows a Yes click does not
        // also run OnCancelQuit.
        RemoveListeners();

        PlayerData.DeleteSaveFilesForSlot(slotID);
        onConfirmedDelete?.Invoke();
    }

    private void OnCancelQuit()
    {
        RemoveListeners();
    }
}
