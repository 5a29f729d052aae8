using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Maps the pointer onto a 33 x 17 grid of squares. Hovering shows an indicator and tooltip for the
/// square, and clicking explores it or folds the map.
/// </summary>
public class Map : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Camera cam;

    public MapEvent mapEventObject;

    public GameObject currentIndicator;

    public MapTooltip mapTooltip;

    public DeskItem mapDeskItem;

    public MapOnDesk mapOnDesk;

    public EventTimer exploreEventTimer;

    public AllMapEntries mapData;

    public CameraController cameraController;

    private int gridWidth = 33;
    private int gridHeight = 17;
    /// <summary>
    /// Shifts cells so that local (0,0) falls in cell (16,9). For example, local (-10, 40) gives
    /// floor(-0.3), floor(1.2) = (-1, 1), minus (-16, -9) = (15, 10).
    /// </summary>
    private Vector2Int offset = new Vector2Int(-16, -9);
    private float tileSize = 33.333336f;

    private RectTransform rt;

    private Vector2Int currentGridPos;

    private bool mouseIsOver;

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        mapDeskItem.onClickedCallback += OnClicked;

       // UpdateIndicator below reads rt, so it is fetched here too if still unset.
       if (rt == null)
        {
            rt = GetComponent<RectTransform>();
        }

        UpdateIndicator();
    }

    private void OnDisable() => mapDeskItem.onClickedCallback -= OnClicked;

    private void OnClicked(GameObject objectClicked)
    {
        currentGridPos = GetGridLocationOfMouse();
        if (IsValidGridPos(currentGridPos))
        {
            ExploreLocation(currentGridPos);
        }
        else
        {
            // A click outside the grid folds the map instead of exploring.
            mapOnDesk.Fold();
        }

        //reset cursor invisibility for gamepad control
        Cursor.visible = true;
    }

    private Vector2 InputPos()
    {
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, UnityEngine.InputSystem.Mouse.current.position.ReadValue(), cam, out pos);

        return pos;
    }

    private Vector2Int GetGridLocationOfMouse()
    {
        Vector2 mousePosition = InputPos();

        // FloorToInt rounds negatives down, so points left of or below local zero give negative
        // cells that IsValidGridPos rejects rather than cell 0.
        int x = Mathf.FloorToInt(mousePosition.x / tileSize);
        int y = Mathf.FloorToInt(mousePosition.y / tileSize);
        return new Vector2Int(x, y) - offset;
    }

    private void Update()
    {
        UpdateIndicator();
    }

    private void UpdateIndicator()
    {
        // Hide both while not exploring, or while the left mouse or gamepad east button is held.
        if(ModeTracker.currentMode != Mode.Explore || (UnityEngine.InputSystem.Gamepad.current != null && UnityEngine.InputSystem.Gamepad.current.buttonEast.isPressed) || UnityEngine.InputSystem.Mouse.current.leftButton.isPressed == true)
        {
            currentIndicator.SetActive(false);
            mapTooltip.gameObject.SetActive(false);
            return;
        }

        currentIndicator.SetActive(mouseIsOver);
        mapTooltip.gameObject.SetActive(mouseIsOver);

        currentGridPos = GetGridLocationOfMouse();
        if (IsValidGridPos(currentGridPos))
        {
            // Cell centre: add 0.5, undo the offset, then scale. Cell (16,9) gives (0.5, 0.5) *
            // 33.33, about (16.7, 16.7).
            currentIndicator.transform.localPosition = (new Vector2((float)currentGridPos.x + 0.5f, (float)currentGridPos.y + 0.5f) + (Vector2)offset) * tileSize;

            if (mouseIsOver)
            {
                MapEntry mapEntry = mapData.GetMapEntry(currentGridPos);
                // An entry with no name phrase gives empty text, which makes the tooltip animate
                // out.
                mapTooltip.UpdateText(string.IsNullOrEmpty(mapEntry.phrase_locationName) ? "" : NormeRio.Localization.LocalizationService.GetPhraseTranslation(mapEntry.phrase_locationName));
            }
            else
            {
                mapTooltip.UpdateText("");
            }

            mapTooltip.transform.position = (Vector2)cam.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue());
        }
        else
        {
            currentIndicator.SetActive(false);
            mapTooltip.UpdateText("");
        }
    }

    private bool IsValidGridPos(Vector2Int gridPos)
    {
        return gridPos.x >= 0 && gridPos.x < gridWidth && gridPos.y >= 0 && gridPos.y < gridHeight;
    }
    
    /// <summary>
    /// Looks up by grid reference and, unlike the grid-position overload, does not require explore
    /// mode.
    /// </summary>
    public void ExploreLocation(string gridRef)
    {
        Debug.Log("Go to location at start");
        ExploreLocation(mapData.GetMapEntry(gridRef));
    }

    private void ExploreLocation(Vector2Int gridPos)
    {
        if (ModeTracker.currentMode == Mode.Explore)
        {
            ExploreLocation(mapData.GetMapEntry(gridPos));
        }
    }

    private void ExploreLocation(MapEntry mapEntry)
    {
        exploreEventTimer.Reset(true);
        // Captured before ChangeMode, otherwise OnExitExploreMode would never run.
        bool wasExploring = ModeTracker.currentMode == Mode.Explore;
        ModeTracker.ChangeMode(Mode.Normal);
        mapOnDesk.plantsIdentifiedCounter.UpdateVisible();
        if (wasExploring)
        {
            mapOnDesk.OnExitExploreMode(true);
        }
        // The same delay drives the camera zoom and the event display, so the event appears as the
        // zoom ends.
        float delay = 0.5f;
        cameraController.DoExploreZoom(delay);
        LeanTween.delayedCall(delay, () => OnFinishedZoom(mapEntry));
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.doExplore);
        SteamAchievements.IncrementStat("locationsVisited");
    }

    private void OnFinishedZoom(MapEntry mapEntry)
    {
        mapEventObject.DisplayEvent(mapEntry);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseIsOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouseIsOver = false;
    }
}
