/*
 * Builds the map on the desk and everything it drives: the camera controller, the event panel, the
 * folding model, and the explore tray with its buttons. Last comes the Map component on the grid,
 * which receives all of these. Build creates MapEvent first because MapOnDesk and Map both hold
 * it, and it creates MapOnDesk before Map for the same reason. MapEvent looks up a
 * WrongPlantHandler under root, so the shop builder must add that handler beforehand. Clicks on
 * Explore go straight to MapOnDesk.OnClickExploreAction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The grid map on the desk: folded and opened looks, the folding model, the 33 x 17 grid with its indicator and tooltip,
    /// the explore tray and back button, the camera controller that zooms in, and the map event panel.
    /// </summary>
    public static class MainMap
    {
        public static void Build(GameObject root, Camera camera, CameraSizeHandler size, Desk desk, Lab lab, EndingHandler ending, EventTimer exploreTimer, PlayerInput input)
        {
            GameObject controllerGO = Obj("CameraController", root);
            // The controller gets the size handler as its only camera entry, a PostProcessVolume
            // on its own object, and the desk's first item area as deskRT.
            CameraController controller = Add<CameraController>(controllerGO, "cameras", new[] { size }, "camera_Desk", camera,
                "PPV", Add<PostProcessVolume>(controllerGO), "deskRT", desk.itemAreas[0]);
            MapEvent mapEvent = Event(root, camera, desk, lab, ending, exploreTimer);

            // The map is a desk item in the desk's first item area, 50 units above its centre. Its
            // folded and opened looks are children, and only the folded one gets an Image here.
            GameObject go = Obj("Map", desk.itemAreas[0].gameObject);
            go.transform.localPosition = new Vector3(0, 50, 0);
            Add<Image>(go);
            DeskItem deskItem = Add<DeskItem>(go, "itemType", DeskItemType.Map);
            GameObject folded = Obj("Map_Folded", go);
            Add<Image>(folded);
            GameObject opened = Obj("Map_Opened", go);

            // Older.Area centres the 1100 by 567 grid at the opened map's origin and gives it an
            // Image, so it can take the pointer. The indicator is a child of the grid.
            RectTransform grid = Older.Area("Map_Grid", opened, 0, 0, 1100, 567);
            GameObject indicator = Obj("GridIndicator", grid.gameObject);
            Add<Image>(indicator);
            GameObject tooltipGO = Obj("MapTooltip", opened);
            MapTooltip tooltip = Add<MapTooltip>(tooltipGO, "text_Tooltip", Text("Text_Tooltip", tooltipGO), "anim", Older.Fade(tooltipGO, 0.2f));

            GameObject fold = Obj("MapFoldAnim", go);
            GameObject model = Obj("MapModel", fold);
            // The front and back of the fold model come from Renderer, each with a material named
            // after the part. Textures gives each side one English and one French texture.
            MapFoldAnim foldAnim = Add<MapFoldAnim>(fold, "mapOnDesk", go, "anim", Add<Animator>(model), "cameraController", controller,
                "mapFront", Renderer("MapFront", model), "mapBack", Renderer("MapBack", model), "mapFrontTextures", Textures("Front"), "mapBackTextures", Textures("Back"));

            GameObject tray = Obj("ExploreItemArea", root);
            StorageArea storage = Add<StorageArea>(tray, "tray_Letters", Add<DeskItemTray>("Tray_Letters", tray), "tray_Notes", Add<DeskItemTray>("Tray_Notes", tray),
                "tray_Misc", Add<DeskItemTray>("Tray_Misc", tray));
            // The edge tracker starts disabled, and MapOnDesk receives it as
            // storageAreaEdgeTracker.
            ScreenEdgeTracker edge = Add<ScreenEdgeTracker>(tray, "cam", camera);
            edge.enabled = false;
            Button back = Older.Button("Button_BackFromExplore", root, "Back");
            GameObject leftSide = Obj("LeftSideUI", root);
            GameObject counter = Obj("PlantsIdentifiedCounter", root);
            GameObject popup = Obj("ExaminePlantPopup", root, false);

            // The counter, the examine popup, and the tray and left-side fades are all created
            // inline as arguments. The popup object starts inactive.
            MapOnDesk mapOnDesk = Add<MapOnDesk>(go, "foldedMap", folded, "openedMap", opened, "mapAnim", foldAnim, "mapEvent", mapEvent,
                "plantsIdentifiedCounter", Add<PlantsIdentifiedCounter>(counter, "allVisits", GameData.Get<AllCharacterVisits>("OlderVisits"), "allPlants", GameData.Get<AllPlantData>("AllPlants"), "text_Count", Text("Text_Count", counter)),
                "closerInspection", Add<ExaminePlantPopup>(popup, "anim", Older.Fade(popup)), "exploreItemArea", tray, "exploreItemStorageArea", storage,
                "exploreItemAreaAnim", Older.Fade(tray), "leftSideUI", Older.Fade(leftSide), "storageAreaEdgeTracker", edge, "playerInput", input);
            // These two Set calls write into objects held in mapOnDesk's fields, so they must come
            // after it exists. They give the back-from-explore wrapper its button and its
            // animation its fade.
            Set(mapOnDesk.button_BackFromExplore, "button_Standalone", back);
            Set(mapOnDesk.exploreBackButtonAnim, "anim_Standalone", Older.Fade(back.gameObject));

            // Map sits on the grid object and receives the indicator, tooltip, desk item,
            // MapOnDesk and controller built above.
            Add<Map>(grid.gameObject, "cam", camera, "mapEventObject", mapEvent, "currentIndicator", indicator, "mapTooltip", tooltip, "mapDeskItem", deskItem,
                "mapOnDesk", mapOnDesk, "exploreEventTimer", exploreTimer, "mapData", GameData.Get<AllMapEntries>("AllMapEntries"), "cameraController", controller);

            Older.Button("Button_Explore", root, "Explore").onClick.AddListener(mapOnDesk.OnClickExploreAction);
        }

        /// <summary>
        /// The panel showing a map location's event: its name, text and sketch, over a reveal effect, with a Leave button,
        /// a plant slot answering the options needing a plant, and two buttons for options needing none.
        /// </summary>
        static MapEvent Event(GameObject root, Camera deskCamera, Desk desk, Lab lab, EndingHandler ending, EventTimer exploreTimer)
        {
            // The Q10 entry gets a generated 400 by 300 sketch, but only when it has none.
            MapEntry mill = GameData.Get<MapEntry>("Map_Q10");
            if (mill.entry.sketch == null) mill.entry.sketch = Older.Sprite("Sketch_Mill", 400, 300);
            GameObject go = Obj("MapEvent", root, false);
            GameObject reveal = Obj("Reveal", go);
            RawImage image = Add<RawImage>(reveal);
            // The reveal RawImage uses a material named Reveal. The ShaderProgressAnimator added
            // below is given this same image.
            image.material = Older.Material("Reveal");
            GameObject options = Obj("Options", go);
            // Both option buttons start inactive (false), as does the OK button, while Leave
            // starts active.
            Button[] optionButtons = { Older.Button("Button_Option1", options, "Option 1", false), Older.Button("Button_Option2", options, "Option 2", false) };
            // The slot sits 200 units below the centre of the options and accepts elixirs.
            // GetComponentInChildren with true also searches inactive objects, which is needed
            // because root is inactive while the shop is built. It yields null if no
            // WrongPlantHandler was added under root first. CharacterBios, ItemRequiredPanel and
            // EventRender hang off root and start inactive.
            return Add<MapEvent>(go, "plantSlot", Older.Slot("MapEventSlot", options, 0, -200, true), "optionButtons", optionButtons,
                "wrongPlantHandler", root.GetComponentInChildren<WrongPlantHandler>(true), "identifiedPlantDisplayPrefab", IdentifiedPopup(),
                "characterBios", Add<CharacterBios>(Obj("CharacterBios", root, false)), "itemRequiredPanel", Add<ItemRequiredPanel>(Obj("ItemRequiredPanel", root, false)),
                "button_ok", Older.Button("Button_EventOK", go, "OK", false), "text_Title", Text("Text_LocationName", go), "text_Event", Text("Text_Event", go),
                "image_Sketch", Add<Image>("Image_Sketch", go), "btn_Leave", Older.Button("Button_Leave", go, "Leave"), "scrollbar", Add<Scrollbar>("Scrollbar", go),
                "eventCamera", Add<Camera>(Obj("EventCamera", go)), "deskCamera", deskCamera, "canvas", Add<Canvas>(go), "desk", desk, "lab", lab,
                "anim", Add<ShaderProgressAnimator>(reveal, "img", image), "exploreEventTimer", exploreTimer, "randomMapEntries", GameData.Get<RandomMapEntries>("RandomMapEntries"),
                "rend", Obj("EventRender", root, false), "endingHandler", ending, "resetHintActionEvent", GameData.Get<GameEvent>("ResetHintAction"));
        }

        /// <summary>The reveal of a plant identified at a map event, with its rewards and Collect button.</summary>
        static GameObject IdentifiedPopup()
        {
            // The popup is built as a prefab. It holds a RawImage with the Dissolve material
            // beside the Main container, which holds the texts, the plant section and the rewards.
            GameObject go = Prefab("SuccessfulIdentification");
            GameObject main = Obj("Main", go);
            RawImage image = Add<RawImage>("Image_RT", go);
            image.material = Older.Material("Dissolve");
            GameObject rewards = Obj("Rewards", main);
            GameObject plants = Obj("Plants", rewards), pages = Obj("Pages", rewards), items = Obj("DeskItems", rewards);
            Button collect = Older.Button("Button_Collect", main, "Collect");
            // Each reward section passes one object as the section and its transform as that
            // section's container. text_Collect is taken from the Collect button's child text, and
            // the search includes inactive children.
            SuccessfulIdentificationPopup popup = Add<SuccessfulIdentificationPopup>(go, "mainContainer", main, "text_PlantName", Text("Text_PlantName", main),
                "text_Identified", Text("Text_Identified", main), "text_Collect", collect.GetComponentInChildren<TMPro.TextMeshProUGUI>(true),
                "rewardsText", Obj("Text_Rewards", main), "image_RT", image, "plantContainer", Obj("PlantContainer", main).transform, "plantSection", Obj("PlantSection", main),
                "rewardsSection", Add<RewardSection>(rewards, "section_Plants", plants, "container_Plants", plants.transform, "section_Pages", pages, "container_Pages", pages.transform,
                    "section_DeskItems", items, "container_DeskItems", items.transform, "prefab_RewardName", Add<TMPro.TextMeshProUGUI>(Prefab("RewardName"))));
            // The popup must exist before the object in its button_Collect field can receive the
            // standalone button.
            Set(popup.button_Collect, "button_Standalone", collect);
            return go;
        }

        public static SkinnedMeshRenderer Renderer(string name, GameObject parent)
        {
            // Each call gives the renderer a new UI/Default material named after the part, so
            // Renderer("MapFront", model) gets a material called MapFront.
            SkinnedMeshRenderer renderer = Add<SkinnedMeshRenderer>(Obj(name, parent));
            renderer.material = Older.Material(name);
            return renderer;
        }

        /// <summary>The map's printed side in each language.</summary>
        static List<TextureWithLocale> Textures(string side)
        {
            // Each call makes two entries, en then fr, each with a 1024 by 512 texture.
            // Textures("Front") names them MapFront_en and MapFront_fr.
            List<TextureWithLocale> textures = new List<TextureWithLocale>();
            foreach (string locale in new[] { "en", "fr" })
            {
                TextureWithLocale t = new TextureWithLocale();
                Set(t, "_locale", locale, "_data", new Texture2D(1024, 512) { name = "Map" + side + "_" + locale });
                textures.Add(t);
            }
            return textures;
        }
    }
}
