using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A map to explore. The map item's map is chosen by MapSelector in Explore mode: it comes to the
/// desk centre open, and clicking one of its MapHighlights shows that location's event. The older
/// grid map on the desk (the one with a mapDeskItem) maps the pointer onto a 33 x 17 grid of
/// squares; hovering shows an indicator and tooltip for the square, and clicking explores it or
/// folds the map.
/// </summary>
public class Map : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static event Action<Map> OnAddedMap;

    public LocationTooltip locationTooltip;
    /// <summary>
    /// Tells the map event which picture of the maps to show with the location.
    /// </summary>
    [SerializeField] private int mapSpriteIndex;
    [SerializeField] private GameObject highlights;
    [SerializeField] private float tweenTime = 0.5f;
    [SerializeField] private float spacingOnDesk = 150f;

    private Item item;
    private MapEvent mapEvent;
    private FlatSurface desk;
    private DragContainer dragContainer;

    private static readonly Vector3 offDeskLeft = new Vector3(-4000f, 0f);
    private static readonly Vector3 offDeskRight = new Vector3(4000f, 0f);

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

    public void SetItem(Item _item)
    {
        item = _item;
    }

    /// <summary>
    /// Lists the map for the selector, which calls Init when it takes it.
    /// </summary>
    public void RegisterSelf()
    {
        MapSelector.AddMapToList(this);
        OnAddedMap?.Invoke(this);
    }

    public void Init(MapEvent _mapEvent, FlatSurface _desk, DragContainer _dragContainer)
    {
        mapEvent = _mapEvent;
        desk = _desk;
        dragContainer = _dragContainer;
        if (highlights != null) highlights.SetActive(false);
    }

    /// <summary>
    /// The map comes onto the desk centre, open, with its locations clickable.
    /// </summary>
    public void BeginExplore()
    {
        MoveOnDesk(Vector3.zero, false);
        OpenCloseAnimator openClose = item.GetComponentInChildren<OpenCloseAnimator>(true);
        if (openClose != null) openClose.Open();
        if (highlights != null) highlights.SetActive(true);
    }

    /// <summary>
    /// Explore mode is over: the map stays where it is, open, and its locations are put away.
    /// </summary>
    public void EndExplore()
    {
        OnExitExploreMode();
    }

    public void OnExitExploreMode()
    {
        if (highlights != null) highlights.SetActive(false);
        if (locationTooltip != null) locationTooltip.Hide();
    }

    /// <summary>
    /// Puts the map off the desk to the right, from where BeginExplore brings it in.
    /// </summary>
    public void PrepareToTweenIn()
    {
        MoveOnDesk(offDeskRight, true);
    }

    public void TweenOut()
    {
        OnExitExploreMode();
        MoveOnDesk(offDeskLeft, false);
    }

    /// <summary>
    /// Lines the maps used while exploring up side by side around the desk centre.
    /// </summary>
    public void PlaceInCentreOfDesk(int index, int count)
    {
        MoveOnDesk(new Vector3((index - (count - 1) * 0.5f) * spacingOnDesk, 0f), false);
    }

    public void SetClosed()
    {
        OpenCloseAnimator openClose = item.GetComponentInChildren<OpenCloseAnimator>(true);
        if (openClose != null) openClose.Close();
    }

    /// <summary>
    /// Clicking a location ends exploring and shows the location's event.
    /// </summary>
    public void ExploreLocation(MapLocationData locationData, Transform highlight)
    {
        FindObjectOfType<ModeTracker>().SetMode(Mode.Default);
        mapEvent.DisplayEvent(locationData, highlight, mapSpriteIndex);
    }

    private void MoveOnDesk(Vector3 localPos, bool instant)
    {
        if (item.currentLocation != desk)
        {
            item.RemoveFromCurrentLocation();
            desk.AddItem(item, true, false);
        }
        if (instant) item.itemMover.MoveLocal(localPos, false, true, MovementType.NoSound);
        else item.itemMover.MoveLocal(localPos, false, tweenTime, MovementType.Reshuffle);
    }

    private void OnEnable()
    {
        // Only the older grid map on the desk has a desk item and a grid indicator.
        if (mapDeskItem == null) return;

        mapDeskItem.onClickedCallback += OnClicked;

       // UpdateIndicator below reads rt, so it is fetched here too if still unset.
       if (rt == null)
        {
            rt = GetComponent<RectTransform>();
        }

        UpdateIndicator();
    }

    private void OnDisable()
    {
        if (mapDeskItem != null) mapDeskItem.onClickedCallback -= OnClicked;
    }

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
        if (mapDeskItem != null) UpdateIndicator();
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
            currentIndicator.transform.localPosition = (new Vector2(currentGridPos.x + 0.5f, currentGridPos.y + 0.5f) + (Vector2)offset) * tileSize;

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
