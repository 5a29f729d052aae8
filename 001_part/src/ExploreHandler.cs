/*
 * Manages entering and leaving explore mode, and restores an active map event on load. Start waits
 * one frame. Then, if the save marks a map event as active, it looks up that event's location data
 * by the saved ID and displays it again. When exploring starts (through ModeTracker's static
 * event), it closes the archive drawer, shows the exit button and registers an overlay. The exit
 * button returns the mode to Default and the camera to the desk. When exploring ends, the button
 * animates out, is hidden and the overlay is removed.
 */
using System.Collections;
using UnityEngine;

public class ExploreHandler : MonoBehaviour
{
    [SerializeField] private MapLocationData[] allLocationData;
    [SerializeField] private MapEvent mapEvent;
    [SerializeField] private ModeTracker modeTracker;
    [SerializeField] private CameraMover cameraMover;

    [SerializeField] private DynamicUIButton button_ExitExplore;
    [SerializeField] private DrawerToggleHandler archiveToggle;

    // --- UNITY METHODS --- //

    private void Awake()
    {
        // The exit button stays hidden until exploring starts.
        button_ExitExplore.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        button_ExitExplore.AddListener(ExitExplore);

        ModeTracker.onStartExploring += OnStartExploring;
        ModeTracker.onEndExploring += OnEndExploring;
    }

    public void OnDisable()
    {
        button_ExitExplore.RemoveListener(ExitExplore);

        ModeTracker.onStartExploring -= OnStartExploring;
        ModeTracker.onEndExploring -= OnEndExploring;
    }

    private void Start()
    {
        StartCoroutine(WaitToStartMapEvent());
    }

    // --- PRIVATE METHODS --- //

    private IEnumerator WaitToStartMapEvent()
    {
        // Waiting until the end of the first frame lets every Start method run before the saved
        // event is displayed.
        yield return new WaitForEndOfFrame();

        if (PlayerData.currentSave.mapEventIsActive)
        {
            mapEvent.DisplayEvent(GetMapEventFromID(PlayerData.currentSave.lastMapEventID), transform, PlayerData.currentSave.mapSpriteIndex);
        }
    }

    /// <summary>
    /// A linear search that returns the first entry with a matching ID. If none matches it returns
    /// null, and that null is passed to DisplayEvent as it is.
    /// </summary>
    private MapLocationData GetMapEventFromID(string ID)
    {
        for (int i = 0; i < allLocationData.Length; i++)
        {
            if (allLocationData[i].ID == ID)
            {
                return allLocationData[i];
            }
        }

        return null;
    }

    private void OnStartExploring(Map map)
    {
        archiveToggle.Close();
        button_ExitExplore.gameObject.SetActive(true);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemInspectIn, 0.5f);

        OverlayManager.OnOverlayAdded(gameObject);
    }

    private void ExitExplore()
    {
        // Does nothing unless the mode is still Explore, so a press after leaving has no effect.
        if (ModeTracker.ModeIs(Mode.Explore))
        {
            modeTracker.SetMode(Mode.Default);
            cameraMover.SetCameraMode(CameraMode.Desk);
        }
    }

    private void OnEndExploring()
    {
        // If exploring ended by going into Inspect mode, the camera is sent to the desk here. An
        // exit through ExitExplore already does this.
        if(ModeTracker.ModeIs(Mode.Inspect))
        {
            cameraMover.SetCameraMode(CameraMode.Desk);
        }

        button_ExitExplore.AnimateOut(OnFinishedExitExploreAnim);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemInspectOut, 0.3f);
    }

    private void OnFinishedExitExploreAnim()
    {
        button_ExitExplore.gameObject.SetActive(false);

        // The overlay is removed only after the button's exit animation finishes.
        OverlayManager.OnOverlayRemoved(gameObject);
    }
}
