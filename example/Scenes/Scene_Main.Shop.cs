/*
 * Builds the shop's main scene in code. Build puts the canvas in world space and ensures one
 * ModeTracker and one ActiveCanvasSetter exist. It then builds the label prefab and the chamomile
 * jar, the item locations, the shelving mover and the drawer, and finally the Navigation and
 * Inspector canvases. Components are wired to one another through the name–value pairs given to
 * the SceneKit helpers Add and Set. Several steps need an earlier step's result, so their order
 * matters.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The shop's own furniture and overlays: the labelled jar, the scales slot, the desk drawer and the portal, the
    /// inspector with its label editor, and the navigation (shelving mover, nav buttons, camera positions, magnifier).
    /// </summary>
    public static class Scene_Main_Shop
    {
        /// <summary>
        /// Reparents the shelf under a new ShelvingArea object and places the jar under the
        /// counter, so all three must already exist when this is called.
        /// </summary>
        public static void Build(GameObject cam, GameObject canvas, Item wrapper, StorageArea counter, Shelf shelf, FlatSurface desk)
        {
            // In world space the canvas is placed in the scene rather than over the screen, so
            // Place's coordinates below are world positions seen through this camera.
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().worldCamera = cam.GetComponent<Camera>();
            // FindObjectsOfType with true also counts inactive objects, so a ModeTracker is only
            // created when none exists at all; Inspector later takes element [0] of this search
            // and relies on this step.
            if (Object.FindObjectsOfType<ModeTracker>(true).Length == 0) Add<ModeTracker>("ModeTracker", null);
            if (Object.FindObjectsOfType<ActiveCanvasSetter>(true).Length == 0) Add<ActiveCanvasSetter>(canvas, "canvasType", CanvasType.MainGame);
            RuntimeItemReference inspected = GameData.Get<RuntimeItemReference>("CurrentlyInspectedItem");
            NamedTrigger usedNavigation = GameData.Get<NamedTrigger>("Trigger_UsedNavigation");
            // One LabelDataGetter holding the AllLabelData asset from LabelData; the label prefab,
            // the inspect label and the label tabs all read through it.
            LabelDataGetter labels = Add<LabelDataGetter>("LabelDataGetter", null, "_allLabelData", LabelData());

            // A single label prefab and vertical container are built once and shared by every
            // item.
            Label labelPrefab = Label<Label>(Prefab("Label"), labels);
            GameObject container = Prefab("VerticalLabelContainer");
            Add<LabelContainer>(container, "actualContainer", Obj("Container", container).transform);
            Add<AnimationGroup>(container);
            // The wrapper is added on top of every scene Item, inactive ones included, so the jar
            // cloned from it below carries the same label prefab and container. If the wrapper is
            // also in the scene it is set twice with the same values.
            foreach (Item item in new List<Item>(Object.FindObjectsOfType<Item>(true)) { wrapper })
                Set(item, "labelPrefab", labelPrefab, "verticalLabelContainerPrefab", container);

            // This changes the shared ItemData, and it must run before the next lines, which
            // instantiate that prefab inside the jar.
            GameData.Get<ItemData>("Jar_Chamomile").prefab = JarVisual(Prefab("JarVisual"));
            Item jar = Object.Instantiate(wrapper, counter.transform);
            // Unity's Instantiate copies the wrapper's serialized fields, so the clone already
            // holds the label prefab; only its item data and its visual are set here.
            Set(jar, "_itemData", GameData.Get<ItemData>("Jar_Chamomile"), "itemObj", Object.Instantiate(GameData.Get<ItemData>("Jar_Chamomile").prefab, jar.transform));
            jar.name = "ItemWrapper_Jar_Chamomile";

            Location<ItemSlot>("Slot_Scales", desk.gameObject, 400, 150, 160, 160);
            Location<Portal>("Portal", canvas, 150, 700, 200, 200);
            GameObject shelving = Obj("ShelvingArea", canvas);
            // SetParent with true keeps the shelf's world position while it moves under the
            // shelving area.
            shelf.transform.SetParent(shelving.transform, true);
            Add<ShelvingAreaMover>(shelving, "trigger_UsedNavigation", usedNavigation, "alcoveDisplayHandler", Add<AlcoveDisplayHandler>(shelving));

            GameObject arrow = Obj("DrawerArrow", canvas);
            // The toggle handler is created before the drawer and its button so both can be handed
            // a reference to it.
            DrawerToggleHandler toggle = Add<DrawerToggleHandler>("DrawerToggleHandler", canvas, "trigger_DrawerOpen", GameData.Get<NamedTrigger>("Trigger_DrawerOpen"),
                "drawerArrowAnim", Common.Fade(arrow, 0f, 1f, 0.3f));
            Drawer drawer = Location<Drawer>("Drawer_Desk", canvas, 960, -200, 1200, 200);
            Set(drawer, "drawerToggleHandler", toggle, "centred", true);
            // The drawer fade is assigned here and not at 71 because the drawer did not exist
            // until 73.
            Set(toggle, "drawerAnims", new SimpleAnimation[] { Common.Fade(drawer.gameObject, 0f, 1f, 0.5f) });
            GameObject drawerButton = Obj("Button_Drawer", canvas);
            Place(drawerButton, 960, -80, 80, 40);
            Add<Image>(drawerButton);
            Add<DrawerButton>(drawerButton, "drawerToggleHandler", toggle, "drawerArrowRotateAnim", Common.Fade(Obj("Arrow", drawerButton), 0f, 1f, 0.3f));

            // GetComponent finds the ShelvingAreaMover added at 68.
            Navigation(cam, shelving.GetComponent<ShelvingAreaMover>(), usedNavigation);
            Inspector(inspected, labels);
        }

        /// <summary>The camera's positions, and on screen the edge buttons and the magnifier.</summary>
        static void Navigation(GameObject cam, ShelvingAreaMover shelving, NamedTrigger usedNavigation)
        {
            // Two positions: shop at y 540 and desk at y 140, both centred horizontally by
            // CameraPos.
            CameraMover mover = Add<CameraMover>(cam, "cameraPositions", new[] { CameraPos("CameraPosition_Shop", CameraMode.Shop, 540), CameraPos("CameraPosition_Desk", CameraMode.Desk, 140) });
            GameObject canvas = Common.Canvas("Navigation");
            Direction[] directions = { Direction.Up, Direction.Down, Direction.Left, Direction.Right };
            // places[i] pairs with directions[i]: i = 0 puts Nav_Up at (960, 1050), and i = 3 puts
            // Nav_Right at (1890, 540). Both arrays must keep the same length because the loop
            // runs over directions.Length.
            Vector2[] places = { new Vector2(960, 1050), new Vector2(60, 40), new Vector2(30, 540), new Vector2(1890, 540) };
            for (int i = 0; i < directions.Length; i++)
            {
                GameObject go = Obj("Nav_" + directions[i], canvas);
                Place(go, places[i].x, places[i].y, 60, 60);
                GameObject fillBack = Obj("FillBarBack", go, false);
                Add<Image>(go);
                // The fill bar image sits on a child of FillBarBack, so hiding or showing the back
                // also covers the bar.
                Add<NavButton>(go, "cameraMover", mover, "shelvingAreaMover", shelving, "direction", directions[i],
                    "fillBarBack", fillBack, "fillBar", Add<Image>("FillBar", fillBack), "trigger_UsedNavigation", usedNavigation);
            }

            GameObject magnifier = Obj("Magnifier", canvas);
            GameObject zoomCam = Obj("ZoomCamera", magnifier);
            // FindObjectOfType returns null when the scene has no PlayerInput, and the zoom toggle
            // is then given null.
            Add<ZoomToggle>(magnifier, "cam", Add<Camera>(zoomCam), "zoomObj", zoomCam, "playerInput", Object.FindObjectOfType<PlayerInput>());
        }

        static CameraPosition CameraPos(string name, CameraMode mode, float y)
        {
            GameObject go = Obj(name);
            // With a screen 1920 pixels wide, x is 960; 2f keeps the division in floating point.
            go.transform.position = new Vector3(Screen.width / 2f, y, 0f);
            // Only the desk position recentres the shelving.
            return Add<CameraPosition>(go, "cameraMode", mode, "recentreShelving", mode == CameraMode.Desk);
        }

        /// <summary>The inspect overlay: the item close up with its inspect types and info box, the label editor, back and edit buttons.</summary>
        static void Inspector(RuntimeItemReference inspected, LabelDataGetter labels)
        {
            GameObject canvas = Common.Canvas("Inspector");
            // A sorting order of 10 draws this canvas above canvases with a lower order.
            canvas.GetComponent<Canvas>().sortingOrder = 10;
            GameObject fade = Obj("BackgroundFade", canvas);
            // The fade image does not catch raycasts, so clicks pass through it.
            Add<Image>(fade).raycastTarget = false;
            GameObject blur = Obj("BackgroundBlur", canvas);
            Volume volume = Add<Volume>(blur);
            volume.profile = Asset<VolumeProfile>("BackgroundBlurProfile");
            // VolumeProfile.Add throws if the profile already holds a DepthOfField, so the asset
            // must not contain one.
            volume.profile.Add<DepthOfField>();

            GameObject visuals = Obj("InspectVisuals", canvas);
            GameObject editLabel = Button("Button_EditLabel", visuals, "");
            Place(editLabel, 960, 200, 80, 80);
            GameObject back = Obj("Back", visuals);
            GameObject backButton = Button("Button_Back", back, "");
            Place(backButton, 100, 1000, 80, 80);
            // The back button has a single entry, for mouse and keyboard only.
            ItemWithControlScheme<Button> mouse = new ItemWithControlScheme<Button> { item = backButton.GetComponent<Button>(), controlScheme = SystemSpecificControlScheme.MouseAndKeyboard };
            DynamicUIButton backDynamic = Add<DynamicUIButton>(back, "items", new[] { mouse });

            GameObject inspectSection = Obj("InspectSection", visuals, false);
            Add<CanvasGroup>(inspectSection);
            GameObject infoVisuals = Obj("Visuals", Obj("InspectInfoBox", inspectSection));
            // The InspectInfoBox component goes on the parent of Visuals, the InspectInfoBox
            // object, while its fade animates the child.
            InspectInfoBox info = Add<InspectInfoBox>(infoVisuals.transform.parent.gameObject, "visuals", infoVisuals, "animations", Common.Group(infoVisuals, Common.Fade(infoVisuals, 0f, 1f, 0.2f)),
                "image_Icon", Add<Image>("Icon", infoVisuals), "text_Info", Text("Text_Info", infoVisuals));
            GameObject types = Obj("InspectTypes", inspectSection);
            List<InspectTypeButton> typeButtons = new List<InspectTypeButton>();
            foreach (string type in new[] { "Look", "Smell", "Touch", "Listen" })
            {
                GameObject b = Button("Type_" + type, types, "");
                // x comes from the count before each add: Look 760, Smell 860, Touch 960, Listen
                // 1060.
                Place(b, 760 + 100 * typeButtons.Count, 100, 80, 80);
                typeButtons.Add(Add<InspectTypeButton>(b, "inspectType", GameData.Get<InspectTypeData>(type), "image_Icon", Add<Image>("Icon", b)));
            }
            GameObject highlight = Obj("SelectedHighlight", types);
            InspectModeTracker modes = Add<InspectModeTracker>(types, "typeButtons", typeButtons, "selectedHighlight", highlight, "highlightAnim", Common.Fade(highlight, 0f, 1f, 0.2f),
                "arrow", Obj("Arrow", types), "trigger_HasInspected", GameData.Get<NamedTrigger>("Trigger_HasInspected"), "tooltipEvent_InspectHelp", GameData.Get<ShowTooltipEvent>("Tooltip_InspectHelp"));
            // The default text is passed as a raw key, unlike the jar's inspection texts, which go
            // through Loc.
            Inspect inspect = Add<Inspect>(inspectSection, "allVisits", GameData.Get<DaysData>("DaysData"), "canvasGroup", inspectSection.GetComponent<CanvasGroup>(),
                "inspectInfoBox", info, "inspectModeTracker", modes, "defaultInspectText", "Inspect/default");

            GameObject editor = Obj("LabelEditorSection", visuals, false);
            Add<CanvasGroup>(editor);
            LabelEditor labelEditor = Add<LabelEditor>(editor, "canvasGroup", editor.GetComponent<CanvasGroup>());
            GameObject inspectLabel = Obj("InspectLabel", editor);
            // The input field is created first so Label<InspectLabel> and the text editor can both
            // be given it.
            TMP_InputField field = Add<TMP_InputField>("InputField_Label", inspectLabel);
            Label<InspectLabel>(inspectLabel, labels, "inputField", field, "isEditable", true, "currentlyInspectedItem", inspected);
            LabelTextEditor textEditor = Add<LabelTextEditor>(field.gameObject, "inputField", field, "currentlyInspectedItem", inspected, "onLabelUpdated", GameData.Get<GameEvent>("OnLabelUpdated"));
            SimpleTabGroup tabs = LabelTabs(editor, labels, inspected);

            GameObject foreground = Obj("Foreground", visuals);
            // C# evaluates arguments left to right, so Common.Fade on fade runs before
            // fade.GetComponent<SimpleAnimationFade>() further along this same call.
            InspectorContainer container = Add<InspectorContainer>(canvas, "inspectVisuals", visuals, "inspect", inspect, "onStartedInspecting", GameData.Get<GameEvent>("OnStartedInspecting"),
                "currentlyInspectedItem", inspected, "animations", Common.Group(fade, Common.Fade(fade, 0f, 1f, 0.3f)), "editLabelButton", editLabel,
                "closerInspectTools", Obj("CloserInspectTools", visuals), "dashedRing_WithLabel", Obj("DashedRing_WithLabel", visuals), "dashedRing_WithoutLabel", Obj("DashedRing_WithoutLabel", visuals),
                "backgroundBlur", Add<BackgroundBlurSetter>(blur, "backgroundBlur", volume), "backgroundFadeAnim", fade.GetComponent<SimpleAnimationFade>(),
                "modeTracker", Object.FindObjectsOfType<ModeTracker>(true)[0], "foreground", foreground.transform);
            // Each transition fades in the section it leads to: the label editor one way, the
            // inspect section the other.
            Add<InspectTransitionManager>(visuals, "inspectToLabelEditor", Add<Transition>(Obj("ToLabelEditor", visuals), "animations", new AnimatableObject[] { Common.Fade(editor, 0f, 1f, 0.3f) }),
                "labelEditorToInspect", Add<Transition>(Obj("ToInspect", visuals), "animations", new AnimatableObject[] { Common.Fade(inspectSection, 0f, 1f, 0.3f) }),
                "inspectSection", inspect, "labelEditorSection", labelEditor, "labelTextEditor", textEditor, "labelTabs", tabs,
                "editLabelButton", editLabel.GetComponent<Button>(), "btn_Back", backDynamic, "inspectorContainer", container);
        }

        /// <summary>The label editor's tabs: shape, colour and icon pages of select buttons.</summary>
        static SimpleTabGroup LabelTabs(GameObject editor, LabelDataGetter labels, RuntimeItemReference inspected)
        {
            AllLabelData all = labels.allLabelData;
            GameObject shapes = Obj("ShapesTab", editor, false), colours = Obj("ColoursTab", editor, false), icons = Obj("IconsTab", editor, false);
            List<LabelSelectShape> shapeButtons = new List<LabelSelectShape>();
            // One button per shape in labelShapes_Type1; with five shapes they sit at x 1300,
            // 1400, 1500, 1600 and 1700.
            for (int i = 0; i < all.labelShapes_Type1.Count; i++)
            {
                GameObject b = SelectButton("Shape_" + i, shapes, i);
                shapeButtons.Add(Add<LabelSelectShape>(b, "highlight", Obj("Highlight", b, false), "image_Shape", Add<Image>("Shape", b), "image_Shadow", Add<Image>("Shadow", b), "image_Highlight", Add<Image>("HighlightImage", b)));
            }
            Add<LabelShapesTab>(shapes, "labelDataGetter", labels, "currentlyInspectedItem", inspected, "selectButtons", shapeButtons, "animationGroup", Common.Group(shapes),
                "radialLayout", Add<RadialLayout>(shapes));
            List<LabelSelectColour> colourButtons = new List<LabelSelectColour>();
            for (int i = 0; i < all.labelColours.Count; i++)
            {
                GameObject b = SelectButton("Colour_" + i, colours, i);
                colourButtons.Add(Add<LabelSelectColour>(b, "highlight", Obj("Highlight", b, false), "image_Colour", Add<Image>("Swatch", b)));
            }
            Add<LabelColoursTab>(colours, "labelDataGetter", labels, "currentlyInspectedItem", inspected, "selectButtons", colourButtons, "animationGroup", Common.Group(colours));
            List<LabelSelectIcon> iconButtons = new List<LabelSelectIcon>();
            // The icon page has a fixed three buttons, unlike shapes and colours, whose counts
            // follow the data; the page buttons below are handed to LabelIconsTab.
            for (int i = 0; i < 3; i++)
            {
                GameObject b = SelectButton("Icon_" + i, icons, i);
                iconButtons.Add(Add<LabelSelectIcon>(b, "highlight", Obj("Highlight", b, false), "image_Icon", Add<Image>("Icon", b)));
            }
            GameObject pageLeft = Button("Button_PageLeft", icons, "<"), pageRight = Button("Button_PageRight", icons, ">");
            Place(pageLeft, 1300, 300, 40, 40);
            Place(pageRight, 1700, 300, 40, 40);
            Add<LabelIconsTab>(icons, "labelDataGetter", labels, "currentlyInspectedItem", inspected, "selectButtons", iconButtons, "animationGroup", Common.Group(icons),
                "pageButtonAnims", Common.Group(pageLeft), "button_PageLeft", pageLeft.GetComponent<Button>(), "button_PageRight", pageRight.GetComponent<Button>());

            GameObject[] pages = { shapes, colours, icons };
            List<Button> tabButtons = new List<Button>();
            for (int i = 0; i < pages.Length; i++)
            {
                // Removes "Tab" from the page name, so ShapesTab gives Tab_Shapes.
                GameObject b = Button("Tab_" + pages[i].name.Replace("Tab", ""), editor, "");
                Place(b, 1300 + 100 * i, 800, 80, 40);
                tabButtons.Add(b.GetComponent<Button>());
            }
            // tabButtons[i] belongs to pages[i], so both lists must keep the same order.
            return Add<SimpleTabGroup>(editor, "tabButtons", tabButtons, "tabs", pages);
        }

        static GameObject SelectButton(string name, GameObject tab, int index)
        {
            GameObject b = Button(name, tab, "");
            // Every select button shares y 400 and is spaced 100 apart from x 1300 by its index.
            Place(b, 1300 + 100 * index, 400, 80, 80);
            return b;
        }

        /// <summary>A label: shadow and main images, the horizontal and vertical layouts holding the icon and the text.</summary>
        static T Label<T>(GameObject go, LabelDataGetter labels, params object[] fields) where T : Label
        {
            ((RectTransform)go.transform).sizeDelta = new Vector2(200, 80);
            // Shadow is created before Main, so Main comes later among the siblings, and uGUI
            // draws later siblings on top.
            Image shadow = Add<Image>("Shadow", go), main = Add<Image>("Main", go);
            GameObject horizontal = Obj("Layout_Horizontal", go), vertical = Obj("Layout_Vertical", go);
            GameObject iconHolder = Obj("IconHolder", horizontal);
            T label = Add<T>(go, "labelDataGetter", labels, "text", Text("Text", horizontal), "image_MainLabel", main, "image_MainLabelShadow", shadow,
                "image_MainLabelIcon", Add<Image>("Icon", iconHolder), "layout_Vertical", vertical.transform, "layout_Horizontal", horizontal.transform,
                "imageLayout", Add<HorizontalLayoutGroup>(Obj("ImageLayout", go)), "enlargeAnimations", Common.Group(go), "shrinkAnimations", Common.Group(go),
                "enlargeAnimationsWithRotation", Common.Group(go), "shrinkAnimationsWithRotation", Common.Group(go));
            // The caller's extra pairs are applied after the common fields, as InspectLabel's
            // input field, editable flag and item reference are at 159.
            Set(label, fields);
            return label;
        }

        /// <summary>The jar's visual: its default look, and an inspection area answering per inspect type.</summary>
        static GameObject JarVisual(GameObject go)
        {
            GameObject look = Obj("Default", go);
            Add<Image>(look);
            GameObject area = Obj("InspectionArea_Jar", look);
            Add<BoxCollider2D>(area).size = new Vector2(100, 100);
            // Only Look and Smell have jar texts; Touch and Listen get no inspection data here.
            Add<InspectionArea>(area, "inspectionData", new[] { Inspection("Look", "Inspect/jar_look"), Inspection("Smell", "Inspect/jar_smell") });
            Add<ItemVisualsUpdater>(go, "defaultObject", look);
            return go;
        }

        static InspectionData Inspection(string type, string text)
        {
            // Each entry gets a fresh, empty TriggerCheck.
            return new InspectionData { inspectType = GameData.Get<InspectTypeData>(type), inspectText = Loc(text), triggerCheck = new TriggerCheck() };
        }

        static AllLabelData LabelData()
        {
            // Both shape types default to Shape_Tag, and the lists hold every colour, shape and
            // icon in GameData.
            return Asset<AllLabelData>("AllLabelData", "defaultColour", GameData.Get<LabelColour>("Colour_Cream"), "defaultShape_Type1", GameData.Get<LabelShape>("Shape_Tag"),
                "defaultShape_Type2", GameData.Get<LabelShape>("Shape_Tag"), "defaultIcon", GameData.Get<LabelIcon>("Icon_None"),
                "_labelColours", GameData.All<LabelColour>(), "_labelShapes_Type1", GameData.All<LabelShape>(), "_labelIcons", GameData.All<LabelIcon>());
        }

        /// <summary>
        /// The id is both the object's name and its UniqueID, so two locations built with the same
        /// id share an id.
        /// </summary>
        static T Location<T>(string id, GameObject parent, float x, float y, float width, float height) where T : ItemLocation
        {
            GameObject go = Obj(id, parent);
            Place(go, x, y, width, height);
            Add<Image>(go);
            return Add<T>(go, "uniqueID", Add<UniqueID>(go, "id", id));
        }

        /// <summary>
        /// Setting position moves the RectTransform in world space. sizeDelta is the size only when
        /// the anchors coincide.
        /// </summary>
        static void Place(GameObject go, float x, float y, float width, float height)
        {
            ((RectTransform)go.transform).position = new Vector3(x, y, 0f);
            ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        }
    }
}
