/*
 * Sets up exploring on the canvas and returns the MapEvent it builds on root. It creates, in turn:
 * an EventTimer needing 10 tokens, the map's text, image and picture fields, the two drawers'
 * links, the two map items placed in the desk drawer, the explore button with its revealer, the
 * map selector, the explore tray and the ExploreHandler. Later steps use objects made by earlier
 * ones, such as mapEvent, mapItem and archiveToggle, so the order of the steps matters. Drawers
 * are not built here; they are looked up by ID among the Drawers already in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// Exploring: the map item in the desk drawer reveals the explore button once the drawer is open; exploring brings the map
    /// to the desk, gathers papers into the explore tray, and a location clicked on the map plays its event in the map event panel.
    /// </summary>
    public static class Scene_Main_Explore
    {
        public static MapEvent Build(GameObject canvas, GameObject root, object[] eventFields, FlatSurface desk, DragContainer drag, Item wrapper, ModeTracker modeTracker, CameraMover cameraMover)
        {
            GameObject timers = Obj("Timers", canvas);
            // The Fill image hangs under the Timers object. The timer goes to the map event as
            // exploreEventTimer.
            EventTimer explore = Add<EventTimer>("ExploreTimer", timers, "tokensRequired", 10f, "image_Fill", Add<Image>("Fill", timers));

            GameObject layout = Prefab("EventText");
            GameObject image = Prefab("EventImage");
            // eventFields is passed straight through. Set then adds the explore-only fields to the
            // same component.
            MapEvent mapEvent = Add<MapEvent>(root, eventFields);
            // The two 64×64 pictures are indexed by each Map's mapSpriteIndex: 0 for Marshwick and
            // 1 for Fen.
            Set(mapEvent, "cameraMover", cameraMover, "text_LocationName", Text("Text_LocationName", root), "image_Map", Add<Image>("Image_Map", root),
                "mapSprites", new[] { Scene_Main_Visits.Picture(64, 64), Scene_Main_Visits.Picture(64, 64) }, "eventContainer", Obj("EventContainer", root).transform,
                "prefab_TextLayout", Add<TextLayout>(layout, "text", Text("Text", layout)), "prefab_ImageLayout", Add<ImageLayout>(image, "image", Add<Image>(image)),
                "scrollbar", Add<Scrollbar>("Scrollbar", root), "exploreEventTimer", explore);

            // Both drawers must already be in the scene, inactive ones included. Drawer returns
            // null when no ID matches, and archive.gameObject below needs a real drawer.
            Drawer drawer = Drawer("Drawer_Desk");
            Drawer archive = Drawer("Drawer_Archive");
            // The archive arrow fade is built with 0, 1 and 0.2. The toggle is then written back
            // into the archive drawer's drawerToggleHandler.
            DrawerToggleHandler archiveToggle = Add<DrawerToggleHandler>(archive.gameObject, "drawerArrowAnim", Common.Fade(Obj("ArchiveArrow", archive.gameObject), 0f, 1f, 0.2f));
            Set(archive, "drawerToggleHandler", archiveToggle);

            // Each map's prefab is assigned before PlaceItem puts that map in the drawer.
            // Marshwick gets one location highlight and Fen gets one for Fen_Chapel.
            GameData.Get<MapItemData>("Map_Marshwick").prefab = MapVisual("Marshwick", 0, "Marshwick");
            GameData.Get<MapItemData>("Map_Fen").prefab = MapVisual("Fen", 1, "Fen_Chapel");
            // Only the Marshwick item is kept, because the revealer below watches it as
            // undermereMapItem.
            Item mapItem = Scene_Main_Visits.PlaceItem(wrapper, drawer, "Map_Marshwick");
            Scene_Main_Visits.PlaceItem(wrapper, drawer, "Map_Fen");

            GameObject compass = Prefab("Compass");
            Add<Image>(compass);
            GameObject button = Button("ExploreButton", canvas, "Explore");
            // The position is set directly on the transform at (1800, 1000).
            button.transform.position = new Vector3(1800, 1000, 0);
            Add<ExploreButton>(button, "modeTracker", modeTracker);
            // CompassPos is a child of the explore button. The compass prefab gets an Image just
            // above.
            Add<ExploreButtonRevealer>("ExploreButtonRevealer", canvas, "prefab_Compass", compass, "undermereMapItem", mapItem, "exploreButton", button,
                "compassPos", Obj("CompassPos", button).transform, "trigger_ExploreActive", GameData.Get<NamedTrigger>("Trigger_ExploreActive"));

            GameObject selector = Obj("MapSelector", canvas);
            GameObject elements = Obj("MapSelectorVisuals", selector);
            GameObject mapButton = Scene_Main_Visits.ButtonPrefab("ChangeMapButton");
            // The change-map button prefab carries its own ActiveHighlight child. MapSelector is
            // given it as the template for mapButtonContainer.
            ChangeMapButton change = Add<ChangeMapButton>(mapButton, "activeHighlight", Obj("ActiveHighlight", mapButton));
            Add<MapSelector>(selector, "image_ButtonsBackground", Add<Image>("Background", elements), "tooltipEvent_MapHelp", GameData.Get<ShowTooltipEvent>("Tooltip_MapHelp"),
                "trigger_SwitchedMap", GameData.Get<NamedTrigger>("Trigger_SwitchedMap"), "tooltip_ShoulderButtons", Obj("ShoulderButtons", elements),
                "changeMapButtonPrefab", change, "mapButtonContainer", Obj("MapButtons", elements).transform,
                "entryAnims", Common.Group(elements, Common.Fade(elements, 0f, 1f, 0.3f)), "visualElements", elements, "arrow", Obj("Arrow", elements),
                "mapEvent", mapEvent, "desk", desk, "dragContainer", drag);

            GameObject tray = Obj("ExploreTray", canvas);
            GameObject trayVisuals = Obj("Visuals", tray);
            // The tray area is 300×600 at (200, 500) inside the tray's visuals. Its
            // canSaveLocationHere is switched off right after.
            FlatSurface trayArea = Scene_Main_Visits.Location<FlatSurface>("ExploreTrayArea", trayVisuals, 200, 500, 300, 600);
            trayArea.canSaveLocationHere = false;
            // archives starts as an empty list.
            Add<ExploreTray>(tray, "visuals", trayVisuals, "anim", Common.Fade(trayVisuals, 0f, 1f, 0.3f),
                "storageArea", trayArea, "archives", new System.Collections.Generic.List<ItemLocation>());

            GameObject exit = Scene_Main_Visits.DynamicButton("Button_ExitExplore", canvas, "Leave");
            // ExploreHandler gets every MapLocationData in GameData as an array, together with the
            // archive toggle built above.
            Add<ExploreHandler>("ExploreHandler", canvas, "allLocationData", GameData.All<MapLocationData>().ToArray(), "mapEvent", mapEvent, "modeTracker", modeTracker,
                "cameraMover", cameraMover, "button_ExitExplore", exit.GetComponent<DynamicUIButton>(), "archiveToggle", archiveToggle);
            return mapEvent;
        }

        static Drawer Drawer(string id)
        {
            // The true argument includes inactive Drawers. Array.Find returns the first Drawer
            // whose ID matches, or null.
            return System.Array.Find(Object.FindObjectsOfType<Drawer>(true), d => d.ID == id);
        }

        /// <summary>A map's visual: a Map (its picture's index in the map event) with a highlight per location on it and the location tooltip.</summary>
        static GameObject MapVisual(string name, int spriteIndex, params string[] locations)
        {
            GameObject go = Prefab("MapVisual_" + name);
            Add<ItemVisualsUpdater>(go, "defaultObject", Add<Image>("Default", go).gameObject);
            GameObject highlights = Obj("Highlights", go);
            GameObject tooltip = Obj("LocationTooltip", go);
            Map map = Add<Map>(go, "highlights", highlights, "locationTooltip", Add<LocationTooltip>(tooltip, "text_Tooltip", Text("Text_Tooltip", tooltip),
                "anims", Common.Group(tooltip, Common.Fade(tooltip, 0f, 1f, 0.2f))), "mapSpriteIndex", spriteIndex);
            // Each location ID given adds one highlight.
            foreach (string id in locations)
            {
                MapLocationData location = GameData.Get<MapLocationData>(id);
                // The highlight is named after the data asset's name, not the ID passed in.
                GameObject spot = Obj("Highlight_" + location.name, highlights);
                ((RectTransform)spot.transform).sizeDelta = new Vector2(60, 60);
                // Each spot is 60×60, carries its own Button and Image, and points back to the Map
                // built above.
                Add<MapHighlight>(spot, "locationData", location, "anim", Common.Fade(spot, 0f, 1f, 0.2f), "map", map, "button", Add<Button>(spot), "image", Add<Image>(spot));
            }
            return go;
        }
    }
}
