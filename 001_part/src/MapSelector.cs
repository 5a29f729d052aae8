/*
 * Coordinates switching between maps while exploring. Maps go into a static list through
 * AddMapToList, and each one gets a selection button through RegisterMap, called at Start or when
 * Map.OnAddedMap fires. Shoulder buttons step through the static list in order. Starting an
 * explore session slides every map on the desk aside, picks the map to show, and sets up the
 * selector UI for the number of maps. Ending the session either keeps the current map so it can
 * resume after inspecting, or lays out every map used, closing all of them except the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class MapSelector : MonoBehaviour
{
    [SerializeField] private Image image_ButtonsBackground;
    [SerializeField] private Sprite sprite_SingleMap;
    [SerializeField] private Sprite sprite_TwoMaps;
    [SerializeField] private Sprite sprite_ThreeMaps;
    [SerializeField] private ShowTooltipEvent tooltipEvent_MapHelp;
    [SerializeField] private NamedTrigger trigger_SwitchedMap;
    [SerializeField] private GameObject tooltip_ShoulderButtons;
    [SerializeField] private ChangeMapButton changeMapButtonPrefab;
    [SerializeField] private RectTransform mapButtonContainer;
    [SerializeField] private AnimationGroup entryAnims;
    [SerializeField] private GameObject visualElements;
    [SerializeField] private GameObject arrow;
    [SerializeField] private MapEvent mapEvent;
    [SerializeField] private FlatSurface desk;
    [SerializeField] private DragContainer dragContainer;

    /// <summary>
    /// Holds one button per registered map. A map's key being present is what stops it being
    /// registered twice, and every SelectMap target must be a key here.
    /// </summary>
    private Dictionary<Map, ChangeMapButton> mapSelectButtons = new Dictionary<Map, ChangeMapButton>();
    /// <summary>
    /// This list is shared through the static methods and defines the left-to-right order used for
    /// shoulder navigation. Awake replaces it with a new, empty list.
    /// </summary>
    private static List<Map> allMaps = new List<Map>();
    /// <summary>
    /// Set only when exploring ends because the mode has switched to Inspect. The next
    /// OnStartExploring then resumes this map in place of the one requested.
    /// </summary>
    private Map mapToReturnTo;
    private Map currentMap;
    private int currentMapIndex;
    /// <summary>
    /// Collects every map shown during the current session, so all of them can be laid out and
    /// reset when it ends.
    /// </summary>
    private List<Map> allUsedMapsThisExplore;

    private void Awake()
    {
        allMaps = new List<Map>();
        allUsedMapsThisExplore = new List<Map>();
    }

    private void OnEnable()
    {
        Map.OnAddedMap += RegisterMap;
        ModeTracker.onStartExploring += OnStartExploring;
        ModeTracker.onEndExploring += OnEndExploring;
        InputManager.controls.Gameplay.LeftShoulder.performed += OnLeftShoulder;
        InputManager.controls.Gameplay.RightShoulder.performed += OnRightShoulder;
    }

    private void OnDisable()
    {
        Map.OnAddedMap -= RegisterMap;
        ModeTracker.onStartExploring -= OnStartExploring;
        ModeTracker.onEndExploring -= OnEndExploring;
        InputManager.controls.Gameplay.LeftShoulder.performed -= OnLeftShoulder;
        InputManager.controls.Gameplay.RightShoulder.performed -= OnRightShoulder;
    }

    private void OnLeftShoulder(InputAction.CallbackContext context)
    {
        if(!ModeTracker.ModeIs(Mode.Explore))
            return;

        // Navigation does not wrap around. With three maps, the left button at index 0 and the
        // right button at index 2 both do nothing.
        if (currentMapIndex > 0)
        {
            currentMapIndex--;
            SelectMap(allMaps[currentMapIndex]);
            trigger_SwitchedMap.Set();
        }
    }

    private void OnRightShoulder(InputAction.CallbackContext context)
    {
        if (!ModeTracker.ModeIs(Mode.Explore))
            return;

        if (currentMapIndex < allMaps.Count - 1)
        {
            currentMapIndex++;
            SelectMap(allMaps[currentMapIndex]);
            trigger_SwitchedMap.Set();
        }
    }

    private void Start()
    {
        // Registers maps that were listed before Start. Maps that appear later arrive through
        // Map.OnAddedMap.
        for (int i = 0; i < allMaps.Count; i++)
        {
           RegisterMap(allMaps[i]);
        }

        visualElements.SetActive(false);
    }

    public static void AddMapToList(Map map)
    {
        if (!allMaps.Contains(map))
            allMaps.Add(map);
    }

    public static void RemoveMapFromList(Map map)
    {
        if (allMaps.Contains(map))
            allMaps.Remove(map);
    }

    private void RegisterMap(Map map)
    {
        // Null and already-registered maps are ignored. The first map registered becomes
        // currentMap, so a map is always ready to select.
        if (map == null)
            return;

        if(mapSelectButtons.ContainsKey(map))
        {
            Debug.Log("Already registered "+ map.name);
            return;
        }

        Debug.Log("Register Map " + map.name);

        map.Init(mapEvent, desk, dragContainer);
        if (currentMap == null)
            currentMap = map;
        
        ChangeMapButton mapButton = Instantiate(changeMapButtonPrefab, mapButtonContainer);
        mapButton.Init(map, this);
        mapSelectButtons.Add(map, mapButton);
    }

    public void OnStartExploring(Map mapToExplore)
    {
        if (mapToReturnTo != null)
            mapToExplore = mapToReturnTo;

        // MAP SELECTION ELEMENTS

        tooltip_ShoulderButtons.SetActive(mapSelectButtons.Count > 1);

        // The background sprite follows the button count: 1 uses the single-map sprite, 2 uses the
        // two-map sprite, and any other count, including 0 or more than 3, uses the three-map
        // sprite.
        if (mapSelectButtons.Count == 1)
        {
            image_ButtonsBackground.sprite = sprite_SingleMap;
        }
        else if (mapSelectButtons.Count == 2)
        {
            image_ButtonsBackground.sprite = sprite_TwoMaps;
        }
        else
        {
            image_ButtonsBackground.sprite = sprite_ThreeMaps;
        }

        image_ButtonsBackground.SetNativeSize();

        if (mapSelectButtons.Count > 1)
        {
            visualElements.SetActive(true);
            entryAnims.AnimateIn();

            // The help narration appears only if the save already has every trigger it requires.
            if(PlayerData.currentSave.TriggersSet(tooltipEvent_MapHelp.requiredTriggers))
                NarrationHandler.AddNarration(tooltipEvent_MapHelp.GetTooltip());
        }

        if (currentMap != null)
        {
            mapSelectButtons[currentMap].SetMapInactive();
        }

        Map topMap = null;

        if (mapToExplore != null)
            currentMap = mapToExplore;

        int topMapSiblingIndex = -1;

        // Every Map item on the desk slides 4000 units left in local space. The one with the
        // highest sibling index, which is drawn last and so appears on top, becomes topMap.
        for (int i = 0; i < desk.items.Count; i++)
        {
            if(desk.items[i].itemData.itemType == ItemType.Map)
            {
                int siblingIndex = desk.items[i].transform.GetSiblingIndex();

                if (siblingIndex >= topMapSiblingIndex)
                {
                    topMapSiblingIndex = siblingIndex;
                    topMap = desk.items[i].GetComponentInChildren<Map>(true);
                }

                desk.items[i].itemMover.MoveLocal(new Vector3(-4000, 0), false, 1f, MovementType.Reshuffle);
                Map deskMap = desk.items[i].GetComponentInChildren<Map>(true);
                if (!allUsedMapsThisExplore.Contains(deskMap))
                    allUsedMapsThisExplore.Add(deskMap);
            }
        }

        // With no map requested and nothing to resume, the top desk map is chosen. Clearing
        // currentMap first makes SelectMap skip tweening out a previous map.
        if(mapToExplore == null && topMap != null)
        {
            currentMap = null;
            SelectMap(topMap);
            return;
        }

        SelectMap(currentMap);
    }

    public void OnEndExploring()
    {
        entryAnims.AnimateOut(() => { visualElements.SetActive(false); });

        // When exploring ends because the player started inspecting, the maps are left in place
        // and the current map is remembered for resuming.
        if (ModeTracker.ModeIs(Mode.Inspect))
        {
            mapToReturnTo = currentMap;
            return;
        }

        mapToReturnTo = null;

        // Each used map receives its index and the total count for placement. Every map except the
        // current one is closed.
        for (int i = 0; i < allUsedMapsThisExplore.Count; i++)
        {
            allUsedMapsThisExplore[i].PlaceInCentreOfDesk(i, allUsedMapsThisExplore.Count);
            allUsedMapsThisExplore[i].OnExitExploreMode();
            if (allUsedMapsThisExplore[i] != currentMap)
            {
                allUsedMapsThisExplore[i].SetClosed();
            }
        }
        allUsedMapsThisExplore.Clear();
        currentMap.EndExplore();
    }

    public void SelectMap(Map map)
    {
        Debug.Log("Select map: " + map.name);
        // Only a real switch to a different map tweens the old one out. Reselecting the same map
        // just marks it active again.
        if (currentMap != null && currentMap != map)
        {
            mapSelectButtons[currentMap].SetMapInactive();
            map.PrepareToTweenIn();
            currentMap.TweenOut();
        }

        currentMap = map;
        // IndexOf returns -1 for a map missing from the static list. After that, the right button
        // jumps to index 0 and the left button does nothing.
        currentMapIndex = allMaps.IndexOf(currentMap);

        mapSelectButtons[map].SetAsActiveMap();
        map.BeginExplore();

        if (!allUsedMapsThisExplore.Contains(map))
        {
            allUsedMapsThisExplore.Add(map);
        }

        // The arrow is placed now and again at the end of the frame, once the layout group has
        // positioned the buttons.
        SetArrowPos();

        StartCoroutine(WaitForLayoutPositioning());
    }

    private IEnumerator WaitForLayoutPositioning()
    {
        yield return new WaitForEndOfFrame();
        SetArrowPos();
    }

    private void SetArrowPos()
    {
        Vector3 arrowPos = arrow.transform.position;
        // Only y is copied, so the arrow stays in its column and lines up with the active map's
        // button.
        arrowPos.y = mapSelectButtons[currentMap].transform.position.y;
        arrow.transform.position = arrowPos;
    }
}
