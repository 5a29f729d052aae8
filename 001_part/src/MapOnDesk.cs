/*
 * Controls the desk map's folded state and Explore mode. Outside Explore a click flips the folded
 * flag, and inside it the back button or Cancel action folds the map; either way AnimateFold hides
 * both static map objects and plays MapFoldAnim. When that animation reports completion the
 * matching static object is shown again and, in Explore, the explore item area opens. Opening the
 * area gathers other desk items into the explore storage area, and closing it returns each one to
 * the parent and position stored in the save.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MapOnDesk : MonoBehaviour
{
    public GameObject foldedMap;
    public GameObject openedMap;

    private bool folded = true;

    public MapFoldAnim mapAnim;

    public MapEvent mapEvent;

    public PlantsIdentifiedCounter plantsIdentifiedCounter;

    public ExaminePlantPopup closerInspection;

    public SwitchableButton button_BackFromExplore;

    public GameObject exploreItemArea;
    public StorageArea exploreItemStorageArea;

    public EntryAnimBase exploreItemAreaAnim;

    public SwitchableEntryAnim exploreBackButtonAnim;

    public EntryAnimBase leftSideUI;

    public ScreenEdgeTracker storageAreaEdgeTracker;

    private DeskItem deskItem;

    public PlayerInput playerInput;
    private InputAction cancelAction;

    private void Awake()
    {
        exploreItemArea.SetActive(false);

        button_BackFromExplore.gameObject.SetActive(false);

        openedMap.SetActive(false);
        mapAnim.gameObject.SetActive(false);
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        deskItem = GetComponent<DeskItem>();
        deskItem.onClickedCallback += OnClicked;

        mapAnim.onAnimComplete += OnAnimationComplete;

        button_BackFromExplore.button.onClick.AddListener(OnClickBack);

        // The action is looked up once and kept, while the handler is added here and removed in
        // OnDisable, so re-enabling does not subscribe twice.
        if(cancelAction == null)
        {
            cancelAction = playerInput.actions["Cancel"];
        }
        cancelAction.performed += OnCancel;
    }

    private void OnDisable()
    {
        cancelAction.performed -= OnCancel;

        deskItem.onClickedCallback -= OnClicked;
        mapAnim.onAnimComplete -= OnAnimationComplete;

        button_BackFromExplore.button.onClick.RemoveListener(OnClickBack);
    }

    private void OnCancel(InputAction.CallbackContext obj)
    {
        OnClickBack();
    }

    private void OnClickBack()
    {
        // Back and Cancel do nothing while the settings are open, and outside Explore.
        if (GlobalReferences.settingsAreEnabled) return;

        if (ModeTracker.currentMode == Mode.Explore)
        {
            Fold();
        }
    }

    private void OnClicked(GameObject objectClicked)
    {
        if (ModeTracker.currentMode != Mode.Explore)
        {
            folded = !folded;
            AnimateFold();
        }
    }

    public void Fold()
    {
        if (!folded)
        {
            // AnimateFold runs before the mode changes so it still sees Explore and closes the
            // item area; setting Normal first would skip that step.
            folded = true;
            AnimateFold();
            ModeTracker.ChangeMode(Mode.Normal);
            plantsIdentifiedCounter.UpdateVisible();
            deskItem.BringToFront();
        }
    }

    private void EnableMapItemArea()
    {
        button_BackFromExplore.gameObject.SetActive(true);
        storageAreaEdgeTracker.enabled = true;
        exploreItemArea.SetActive(true);
        exploreItemAreaAnim.AnimateIn();
        exploreBackButtonAnim.anim.AnimateIn();
        DeskItem[] deskItems = FindObjectsOfType<DeskItem>();
        for (int i = 0; i < deskItems.Length; i++)
        {
            if (deskItems[i].gameObject != gameObject)
            {
                // An item is gathered when it has no storage area, its storage area has no drawer,
                // or its drawer is open; items in closed drawers stay where they are.
                if (deskItems[i].currentStorageArea == null || deskItems[i].currentStorageArea.deskDrawer == null || deskItems[i].currentStorageArea.deskDrawer.isOpen)
                {
                    exploreItemStorageArea.AddDeskItem(deskItems[i], true);
                }
            }
        }
    }

    private void DisableMapItemArea(bool exploring)
    {
        leftSideUI.AnimateIn();

        exploreItemAreaAnim.AnimateOut(() => exploreItemArea.SetActive(false));

        exploreBackButtonAnim.anim.AnimateOut(() => exploreBackButtonAnim.gameObject.SetActive(false));

        storageAreaEdgeTracker.enabled = !exploring;

        DeskItem[] deskItems = exploreItemStorageArea.GetComponentsInChildren<DeskItem>();
        for (int i = 0; i < deskItems.Length; i++)
        {
            deskItems[i].RemoveFromTray();
            LeanTween.cancel(deskItems[i].gameObject);
            // Each item goes back to the item area at its saved parentID, at its saved local
            // position.
            SavedDeskItem savedItem = PlayerData.instance.GetSavedItem(deskItems[i].GetItemID());
            deskItems[i].transform.SetParent(GetComponentInParent<Desk>().itemAreas[savedItem.parentID].transform);
            deskItems[i].transform.localPosition = new Vector2(savedItem.localPos.x, savedItem.localPos.y);
            deskItems[i].OnResetParent(false);
        }
        deskItem.BringToFront();
    }

    public void OnClickExploreAction()
    {
        if (ModeTracker.currentMode != Mode.Explore)
        {
            ModeTracker.ChangeMode(Mode.Explore);
            closerInspection.Close();
            leftSideUI.AnimateOut();

            deskItem.BringToMainDesk();
            plantsIdentifiedCounter.UpdateVisible();

            // A folded map unfolds and zooms in, and the item area opens when the fold animation
            // completes; an open map only zooms, and the area opens afterwards if the player is
            // still exploring and the map is still open.
            if (folded)
            {
                deskItem.BringToFront();
                folded = false;
                AnimateFold(true);
            }
            else
            {
                mapAnim.ZoomIn(() => { if (ModeTracker.currentMode == Mode.Explore && !folded) EnableMapItemArea(); });
            }


            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.startExplore);
        }
    }

    public void OnExitExploreMode(bool exploring)
    {
        DisableMapItemArea(exploring);
        // Slides the map back to local (0, 0) over 0.3 seconds, undoing the (-45, 0) shift from
        // MapFoldAnim.ZoomIn.
        LeanTween.moveLocal(gameObject, new Vector2(0, 0), 0.3f);
    }

    private void AnimateFold(bool zoomIn = false)
    {
        openedMap.SetActive(false);
        foldedMap.SetActive(false);
        mapAnim.gameObject.SetActive(true);
        if (folded)
        {
            mapAnim.Fold();
            if (ModeTracker.currentMode == Mode.Explore)
            {
                OnExitExploreMode(false);
            }
        }
        else
        {
            mapAnim.Unfold();
            if (zoomIn)
            {
                mapAnim.ZoomIn();
            }
        }
    }

    private void OnAnimationComplete()
    {
        // Shows whichever static map matches the final state and hides the animated one.
        openedMap.SetActive(!folded);
        foldedMap.SetActive(folded);
        mapAnim.gameObject.SetActive(false);
        if(ModeTracker.currentMode == Mode.Explore)
        {
            EnableMapItemArea();
        }
    }
}
