/*
 * Builds the shop's puzzles on the canvas and then lays their items on the desk. The vault is
 * built first, because its VaultItemArea is passed to the hints. Positions come from three shared
 * heights, and offsets such as UiRow - 70 are measured from them. Some skeleton data assets are
 * changed in place, with bones or animations added before the SkeletonGraphic that uses them. At
 * the end, a MapEvent found under the canvas gets a clock solution prefab if it has none yet.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;
using static Example.Scenes.Scene_Main_Hints;

namespace Example.Scenes
{
    /// <summary>
    /// The shop's puzzles: the clock and its pendulum, the secret drawer's code buttons, the desk tokens and lens, the
    /// window grille, the wooden box, the vault, the scales, the circling compass and the heart doorway, with the items
    /// they take laid on the desk. Drop slots sit along the top of the screen, the vault's portal beside its buttons; of the rest
    /// only the grille (over its shelf) and the clock (for its hover hint) take raycasts. Also builds the hints and the cat.
    /// </summary>
    public static class Scene_Main_Puzzles
    {
        /// <summary>
        /// SlotRow 980 holds drop slots and mechanisms, UiRow 870 holds buttons and dials, and
        /// ItemRow 60 holds the desk items. For example, Btn at UiRow - 70 lands at y 800.
        /// </summary>
        const float SlotRow = 980f, UiRow = 870f, ItemRow = 60f;

        public static void Build(GameObject canvas, Item wrapper, FlatSurface desk)
        {
            VaultItemArea vaultItemArea = Vault(canvas, wrapper);
            Scene_Main_Hints.Build(canvas, vaultItemArea);
            Scene_Main_Cat.Build(canvas);
            Clock(canvas);
            SecretDrawer(canvas);
            Desk(canvas);
            Grille(canvas);
            WoodenBox(canvas);
            Scales(canvas);
            HeartDoorway(canvas);
            Compass();

            // items and xs are parallel arrays and must stay the same length. Item i is placed at
            // (xs[i], 60), so Key_Grille, at index 4, sits at (1300, 60).
            string[] items = { "Heart_Ember", "Heart_Root", "Token_Sun", "Token_Moon", "Key_Grille", "Key_Box", "Weight_Lead", "Feather", "Compass" };
            float[] xs = { 560, 660, 1100, 1200, 1300, 1400, 1500, 1600, 1700 };
            for (int i = 0; i < items.Length; i++)
            {
                // Each item is a new copy of the wrapper, parented to the desk, moved into place
                // and then given its data.
                Item item = Object.Instantiate(wrapper, desk.transform);
                item.transform.position = new Vector3(xs[i], ItemRow, 0f);
                item.SetItemData(GameData.Get<ItemData>(items[i]));
            }

            // The lookup includes inactive children. The field is read by reflection, and the
            // prefab is set only while it is still null, so a prefab set elsewhere is kept.
            MapEvent mapEvent = canvas.GetComponentInChildren<MapEvent>(true);
            if (mapEvent != null && Field(typeof(MapEvent), "prefab_ClockPuzzleSolution").GetValue(mapEvent) == null)
                Set(mapEvent, "prefab_ClockPuzzleSolution", ClockSolutionPrefab());
        }

        static GameObject Btn(string name, GameObject parent, float x, float y)
        {
            // Each button is 60×60 and has a Button but no Image of its own.
            GameObject go = Obj(name, parent);
            Place(go, x, y, 60, 60);
            Add<Button>(go);
            return go;
        }

        /// <summary>
        /// Every slot lives on an object named by its id, with an Image and a UniqueID carrying the
        /// same id. The size defaults to 80×80.
        /// </summary>
        static T Slot<T>(string id, GameObject parent, float x, float y, float width = 80, float height = 80) where T : ItemLocation
        {
            GameObject go = Obj(id, parent);
            Place(go, x, y, width, height);
            Add<Image>(go);
            return Add<T>(go, "uniqueID", Add<UniqueID>(go, "id", id));
        }

        /// <summary>
        /// data may be null, as it is for the heart doorway. The graphic never takes raycasts.
        /// </summary>
        static SkeletonGraphic Skeleton(GameObject go, SkeletonDataAsset data = null)
        {
            SkeletonGraphic skeleton = Add<SkeletonGraphic>(go, "skeletonDataAsset", data);
            skeleton.raycastTarget = false;
            return skeleton;
        }

        /// <summary>
        /// The dial rotates its own transform and snaps, with snaps listing the positions. For
        /// example, the lens knob uses 0, 0.5 and 1.
        /// </summary>
        static DraggableButtonRadial Dial(string name, GameObject parent, float x, float y, params float[] snaps)
        {
            GameObject go = Obj(name, parent);
            Place(go, x, y, 60, 60);
            return Add<DraggableButtonRadial>(go, "toRotate", go.transform, "snapping", true, "snapPositions", snaps);
        }

        /// <summary>The clock: its flip button between the front and back faces, the hands and moon, and the pendulum that moves them on.</summary>
        static void Clock(GameObject canvas)
        {
            GameObject clock = Obj("Clock", canvas);
            Place(clock, 150, UiRow, 120, 120);
            Add<Image>(clock);
            GameObject face = Obj("ClockFace_2D", clock);
            GameObject front = Obj("ClockFront", face), back = Obj("ClockBack", face);
            // One fade object serves both the front group and the back group.
            SimpleAnimationFade turn = Common.Fade(face, 1f, 0f, 0.25f);
            // The flip button sits 70 below the clock, at (150, 800). The texture camera gets a
            // child object of its own.
            Add<ClockFlipper>(Btn("Button_FlipClock", clock, 150, UiRow - 70), "clockFace_2D", face, "clockFace_3D", Obj("ClockFace_3D", clock),
                "clockFace_2D_Front", front, "clockFace_2D_Back", back, "anims_Front", Common.Group(front, turn), "anims_Back", Common.Group(back, turn),
                "camera_TextureCreator", Add<Camera>(Obj("TextureCamera", clock)));

            // Each of the four arrays has 11 entries. Entry i holds 30·i, 45·i and 90·i, so at i =
            // 10 the values are 300, 450 and 900. The moon sprites are named Moon_0 to Moon_10.
            int steps = 11;
            float[] r1 = new float[steps], r2 = new float[steps], r3 = new float[steps];
            Sprite[] moons = new Sprite[steps];
            for (int i = 0; i < steps; i++)
            {
                r1[i] = 30 * i; r2[i] = 45 * i; r3[i] = 90 * i;
                moons[i] = Sprite("Moon_" + i);
            }
            GameObject moon = Obj("Moon", front), moon2 = Obj("Moon2", front);
            Image image_Moon = Add<Image>(moon), image_Moon2 = Add<Image>(moon2);
            // The two moon images stop taking raycasts. Moon is given 0, 1 and 0.3 for its fades,
            // and Moon2 is given 1, 0 and 0.3.
            image_Moon.raycastTarget = image_Moon2.raycastTarget = false;
            GameObject pendulum = Obj("Pendulum", clock);
            // The pendulum sits 130 below the clock, at (150, 740). Its dragger's extents are -20
            // and 20.
            Place(pendulum, 150, UiRow - 130, 40, 40);
            Add<HandPositionSetter>(clock, "hand1", Obj("Hand1", front), "hand2", Obj("Hand2", front), "hand3", Obj("Hand3", front),
                "image_Moon", image_Moon, "image_Moon2", image_Moon2, "handRotations1", r1, "handRotations2", r2, "handRotations3", r3, "moonSequence", moons,
                "moonFadeAnim1", Common.Fade(moon, 0f, 1f, 0.3f), "moonFadeAnim2", Common.Fade(moon2, 1f, 0f, 0.3f),
                "moonAnims", Common.Group(Obj("MoonAnims", front), Common.Fade(moon, 0f, 1f, 0.3f)), "moonAnims2", Common.Group(Obj("MoonAnims2", front), Common.Fade(moon2, 1f, 0f, 0.3f)),
                "pendulumDragger", Add<VerticalDragger>(pendulum, "bottomExtent", -20f, "topExtent", 20f), "pendulumAnim", Common.Fade(Obj("PendulumSwing", pendulum), 0f, 1f, 0.5f));
            HoverHint(clock, "Tooltip_Clock");
        }

        /// <summary>A clock puzzle solution, as a map event shows it: the moon and four toggles to set.</summary>
        public static ClockPuzzleSolutionEntry ClockSolutionPrefab()
        {
            // Four toggles sit 60 apart at x 0, 60, 120 and 180, with the moon button at (0, 60).
            // Every toggle shares one pair of selected and unselected sprites.
            GameObject go = Prefab("ClockPuzzleSolution");
            Sprite on = Sprite("ClockButton_Selected"), off = Sprite("ClockButton_Unselected");
            ClockPuzzleButton[] buttons = new ClockPuzzleButton[4];
            for (int i = 0; i < buttons.Length; i++)
            {
                GameObject b = Btn("ClockButton_" + i, go, 60 * i, 0);
                buttons[i] = Add<ClockPuzzleButton>(b, "sprite_Selected", on, "sprite_Unselected", off, "image_Button", Add<Image>(b));
            }
            GameObject moon = Btn("Button_Moon", go, 0, 60);
            return Add<ClockPuzzleSolutionEntry>(go, "image_Moon", Add<Image>(moon), "buttons", buttons, "moonButton", moon.GetComponent<Button>());
        }

        /// <summary>Five symbol buttons on the desk; the right symbols open the secret drawer.</summary>
        static void SecretDrawer(GameObject canvas)
        {
            GameObject panel = Obj("SecretDrawerCode", canvas);
            ButtonAnims anims = Add<ButtonAnims>(panel);
            // ButtonAnims holds six symbols. Each has four frames, used for every down, up and
            // magic sequence, plus a completed sprite. All five buttons share this one
            // ButtonAnims.
            ButtonAnim[] symbols = new ButtonAnim[6];
            for (int s = 0; s < symbols.Length; s++)
            {
                Sprite[] frames = new Sprite[4];
                for (int f = 0; f < frames.Length; f++) frames[f] = Sprite("Symbol" + s + "_" + f);
                symbols[s] = new ButtonAnim { imageSequenceDown = frames, imageSequenceUp = frames, imageSequenceDown_Magic = frames, imageSequenceUp_Magic = frames, image_Complete = Sprite("Symbol" + s + "_Complete") };
            }
            anims.anims = symbols;
            List<AnimatedButton> buttons = new List<AnimatedButton>();
            for (int i = 0; i < 5; i++)
            {
                // The code buttons sit 80 apart on UiRow, from x 1100 to 1420.
                GameObject b = Btn("CodeButton_" + i, panel, 1100 + 80 * i, UiRow);
                Add<Image>(b).raycastTarget = false;
                Image magic = Add<Image>("Magic", b), complete = Add<Image>("Complete", b);
                magic.raycastTarget = complete.raycastTarget = false;
                buttons.Add(Add<AnimatedButton>(b, "buttonAnims", anims, "image_Magic", magic, "image_Complete", complete,
                    "completeAnim", Add<SimpleEntryAnimFade>(complete.gameObject, "time", 0.3f)));
            }
            GameObject drawer = Obj("SecretDrawer", canvas);
            // The drawer is a 10×10 object at (1260, 810). DeskDrawer gets 200 as its open local Y
            // and 270 as its closed local Y.
            Place(drawer, 1260, UiRow - 60, 10, 10);
            // The buttons list keeps the order they were created in, 0 to 4.
            Add<ButtonSequenceChecker>(panel, "secretDrawer", Add<DeskDrawer>(drawer, "openLocalY", 200f, "closedLocalY", 270f), "buttons", buttons);
        }

        /// <summary>The desk mechanism: two token slots, the button that opens the lens, its knobs and the dial that closes it again.</summary>
        static void Desk(GameObject canvas)
        {
            GameObject go = Obj("DeskMechanism", canvas);
            Place(go, 1150, SlotRow, 240, 100);
            SkeletonDataAsset data = Asset<SkeletonDataAsset>("DeskSkeleton");
            // Adds lens_close, built with 1, with events revealTrigger at 0.6 and sound_doorclose
            // at 0.8. It goes into the shared data before the graphic is made, and lensCloseAnim
            // below names it.
            data.GetSkeletonData(false).Animations.Add(new Spine.Animation("lens_close", 1f).AddEvent("revealTrigger", 0.6f).AddEvent("sound_doorclose", 0.8f));
            Skeleton(go, data);
            GameObject button = Btn("Button_Desk", go, 1150, UiRow - 70);
            GameObject glow = Obj("DeskLineGlow", go);
            Add<Image>(glow).raycastTarget = false;

            GameObject knobs = Obj("LensKnobs", go);
            // The lens knob at x 1400 snaps to 0, 0.5 and 1. The close knob at x 1500 snaps to 0
            // and 1. The elements toggle sits at x 1600.
            DraggableButtonRadial lensKnob = Dial("Knob_Lens", knobs, 1400, UiRow - 70, 0f, 0.5f, 1f);
            DraggableButtonRadial closeKnob = Dial("Knob_Close", knobs, 1500, UiRow - 70, 0f, 1f);
            GameObject lens = Obj("Lens", go);
            GameObject toggle = Btn("Button_LensElements", lens, 1600, UiRow - 70);
            GameObject elements = Obj("LensElements", lens);
            Add<LensSymbolElementsToggle>(toggle, "anims", Common.Group(elements, Common.Fade(elements, 0f, 1f, 0.3f)));
            // Each part name is used both as the child object's name and as the field name paired
            // with that child.
            string[] parts = { "notchLeft", "notchBottom", "notchRight", "largeCircle", "mediumCircle", "smallCircle", "triangleSegment", "triangle", "square" };
            List<object> fields = new List<object> { "radialButton", lensKnob, "knobButtons", new[] { toggle } };
            // fields alternates name, value. It starts with 4 entries and the loop adds 18, giving
            // 22.
            foreach (string part in parts) { fields.Add(part); fields.Add(Obj(part, lens).transform); }
            Add<LensSymbolAnimation>(lens, fields.ToArray());

            GameObject viewer = Obj("ThaumicFieldViewer", go);
            // The monitor is plain objects made with new, not components. It watches one position
            // and has fieldType None.
            ThaumicFieldMonitor monitor = new ThaumicFieldMonitor();
            RadialButtonPositionMonitor atEnd = new RadialButtonPositionMonitor();
            // Snap index 2 is the lens knob's third snap, the value 1.
            Set(atEnd, "button", lensKnob, "snapIndex", 2);
            Set(monitor, "buttonPositions", new[] { atEnd }, "fieldType", ThaumicFieldType.None);
            Add<LensSymbolThaumicFieldHandler>(viewer, "thaumicFieldPrefabs", Asset<ThaumicFieldPrefabs>("ThaumicFieldPrefabs"), "thaumicFieldContainer", viewer.transform,
                "fieldMonitors", new[] { monitor });

            // closeKnob is given twice, as closeKnobButton and as closeDeskButton. The lens knob
            // is the only entry in knobButtons.
            DeskAnimationHandler handler = Add<DeskAnimationHandler>(go, "buttonObject", button, "deskLineGlow", glow, "deskGlowAnim", Common.Fade(glow, 0f, 1f, 0.3f),
                "closeKnobButton", closeKnob, "knobButtons", new[] { lensKnob }, "knobButtonsContainer", knobs, "lensRevealAnims", Common.Group(lens, Common.Fade(lens, 0f, 1f, 0.3f)),
                "thaumicFieldViewer", viewer, "closeDeskButton", closeKnob, "pressButtonAnim", "press_button", "pressButtonLensReveal", "press_lens_reveal",
                "pressButtonTokenMerge", "press_token_merge", "pressButtonLensRevealNoGlow", "press_lens_reveal_no_glow", "buttonActivated", "button_activated",
                "revealLensAnim", "reveal_lens", "lensCloseAnim", "lens_close", "deskOpenedTrigger", GameData.Get<NamedTrigger>("Trigger_DeskOpened"));
            button.GetComponent<Button>().onClick.AddListener(handler.OnPressedButton);
            // deskSlotPuzzle is assigned after the handler exists, because the puzzle takes the
            // handler. The Sun slot is at (1100, 980) and the Moon slot at (1200, 980), each
            // paired with its own token.
            handler.deskSlotPuzzle = Add<DeskSlotPuzzle>(go, "deskAnimHandler", handler, "itemSlots", new List<ItemSlotWithMatchingItemData> {
                new ItemSlotWithMatchingItemData { itemSlot = Slot<ItemSlot>("Slot_Token_Sun", go, 1100, SlotRow), itemData = GameData.Get<ItemData>("Token_Sun") },
                new ItemSlotWithMatchingItemData { itemSlot = Slot<ItemSlot>("Slot_Token_Moon", go, 1200, SlotRow), itemData = GameData.Get<ItemData>("Token_Moon") } });
        }

        /// <summary>The window grille over a shelf: the right key in its lock opens it.</summary>
        static void Grille(GameObject canvas)
        {
            // The shelf is a 100×100 slot under the canvas, not under the grille. It is passed as
            // the only shelf behind the grille.
            Shelf shelf = Slot<Shelf>("Shelf_Grille", canvas, 1350, SlotRow, 100, 100);
            GameObject go = Obj("WindowGrille", canvas);
            Place(go, 1400, SlotRow, 200, 100);
            Add<SkeletonGraphic>(go);
            // The lock slot is 60×60 at (1460, 980).
            Add<WindowGrilleHandler>(go, "itemSlot", Slot<ItemSlot>("Slot_Grille", go, 1460, SlotRow, 60, 60), "requiredItem", GameData.Get<ItemData>("Key_Grille"),
                "unlockAnim", "unlock", "triggerToSetOnOpen", GameData.Get<NamedTrigger>("Trigger_GrilleOpened"), "shelvesBehindGrille", new StorageArea[] { shelf },
                "wrongItemAnim", Common.Fade(Obj("WrongItem", go), 0f, 1f, 0.2f));
        }

        /// <summary>The wooden box: its wheel winds it up; at the top the key goes in its door, which then opens on a shelf.</summary>
        static void WoodenBox(GameObject canvas)
        {
            GameObject go = Obj("WoodenBox", canvas);
            Place(go, 1650, SlotRow, 100, 100);
            SkeletonDataAsset data = Asset<SkeletonDataAsset>("WoodenBoxSkeleton");
            // The Lid bone and the appear animation, built with 2, go into the shared data before
            // the graphic.
            data.GetSkeletonData(false).Bones.Add(new BoneData("Lid", null, 0f, 0.5f));
            data.GetSkeletonData(false).Animations.Add(new Spine.Animation("appear", 2f));
            Skeleton(go, data);
            GameObject inspect = Obj("InspectArea", go);
            // The inspect area is 100×20 at (1650, 1040), 60 above the box.
            Place(inspect, 1650, SlotRow + 60, 100, 20);
            Add<Image>(inspect);
            CameraMover mover = Object.FindObjectOfType<CameraMover>();
            // The inspector is set with CameraMode.Desk and, on exit, CameraMode.Shop. mover is
            // null if the scene has no active CameraMover.
            NonItemInspector inspector = Add<NonItemInspector>(inspect, "cameraMover", mover, "cameraMode", CameraMode.Desk, "cameraModeOnExit", CameraMode.Shop,
                "entryAnims", Add<AnimationGroup>(inspect));
            GameObject door = Obj("DoorAnim", go);
            GameObject top = Obj("TopPiece", go);
            // The wheel dial sits at (1780, 870) and snaps to 0 and 1. HoverHint returns the
            // TooltipHoverOver it adds, which becomes inspectTooltip. The shelf is 40 below
            // SlotRow, and the door buttons sit at x 1650 and 1720 on UiRow.
            Add<WoodenBoxAnimationHandler>(go, "radialButton", Dial("Wheel", go, 1780, UiRow, 0f, 1f), "appearAnim", "appear", "unlockAnim", "unlock",
                "withoutKeySkin", "without_key", "withKeySkin", "with_key", "noDoorSkin", "no_door", "trigger_CupboardOpened", GameData.Get<NamedTrigger>("Trigger_CupboardOpened"),
                "inspector", inspector, "inspectTooltip", HoverHint(inspect, "Tooltip_Box"), "inspectArea", inspect,
                "shelf", Slot<Shelf>("Shelf_Box", go, 1650, SlotRow - 40, 100, 40), "topPiece", top, "doorItemSlot", Slot<ItemSlot>("Slot_Box", go, 1650, SlotRow, 60, 60),
                "requiredItem", GameData.Get<ItemData>("Key_Box"), "doorAnim", Common.Fade(door, 0f, 1f, 0.3f), "doorAnimObj", door,
                "doorCamera", Obj("DoorCamera", go), "doorCameraRenderTexture", Obj("DoorRenderTexture", go),
                "doorOpenButton", Btn("Button_BoxDoorOpen", go, 1650, UiRow).GetComponent<Button>(), "doorCloseButton", Btn("Button_BoxDoorClose", go, 1720, UiRow).GetComponent<Button>(),
                "wrongItemAnim", Common.Fade(Obj("WrongItem", go), 0f, 1f, 0.2f), "toFollowTopBone", new[] { top.transform });
        }

        /// <summary>
        /// The vault display with its twelve clock buttons, a vault behind the portal (the moonwort drifts in it), and the buttons that
        /// enter and leave it; returns the vault's item area with its hints, for the hint button.
        /// </summary>
        static VaultItemArea Vault(GameObject canvas, Item wrapper)
        {
            GameObject display = Obj("VaultDisplay", canvas);
            // The twelve clock buttons are 40 apart from x 300, so button 11 is at 740. After them
            // come the test button at 800, enter at 860, exit at 920 and the portal at 1010.
            VaultClockButton[] clockButtons = new VaultClockButton[12];
            for (int i = 0; i < clockButtons.Length; i++)
            {
                GameObject b = Btn("VaultButton_" + i, display, 300 + 40 * i, UiRow);
                clockButtons[i] = Add<VaultClockButton>(b, "anim_ButtonPress", Common.Fade(Obj("Pressed", b), 0f, 1f, 0.1f));
            }
            GameObject window = Obj("Window", display), border = Obj("GoldBorder", display);
            Image image_Window = Add<Image>(window), image_Border = Add<Image>(border);
            image_Window.raycastTarget = image_Border.raycastTarget = false;
            Portal portal = Slot<Portal>("VaultPortal", display, 1010, UiRow, 100, 80);
            // The moonwort item is a new wrapper copy parented to the portal.
            Object.Instantiate(wrapper, portal.transform).SetItemData(GameData.Get<ItemData>("Moonwort"));
            VaultDisplayHandler handler = Add<VaultDisplayHandler>(display, "vaultButton", Add<TestVaultSolutionButton>(Btn("Button_TestVault", display, 800, UiRow), "clockButtons", clockButtons),
                "foliage", Obj("Foliage", display), "image_Window", image_Window, "image_GoldBorder", image_Border, "portal", portal.gameObject);
            GameObject contents = Obj("VaultContents", display);
            // There are twelve flags, one per clock button, true at indices 0, 3, 6 and 9.
            bool[] solution = { true, false, false, true, false, false, true, false, false, true, false, false };
            Vault vault = Add<Vault>(Obj("Vault_Moon", display), "sprite_Window", Sprite("VaultWindow_Moon"), "sprite_GoldBorder", Sprite("VaultBorder_Moon"), "foliageIsVisible", true,
                "vaultID", "Vault_Moon", "solution", solution, "trigger_Opened", GameData.Get<NamedTrigger>("Trigger_VaultOpened"), "activeWhenOpen", new[] { contents });
            // The lambda captures this vault, so the enter button always activates Vault_Moon.
            Btn("Button_EnterVault", display, 860, UiRow).GetComponent<Button>().onClick.AddListener(() => handler.ActivateVault(vault));
            Btn("Button_ExitVault", display, 920, UiRow).GetComponent<Button>().onClick.AddListener(handler.OnExitVault);
            // VaultItemArea is made with new rather than added as a component. Its hints are two
            // localisation keys.
            VaultItemArea area = new VaultItemArea();
            Set(area, "vault", vault, "portal", portal, "hints", new[] { "Hints/vault1", "Hints/vault2" });
            return area;
        }

        /// <summary>The weighing scales: two pans, the arm and its supports.</summary>
        static void Scales(GameObject canvas)
        {
            GameObject go = Obj("WeighingScales", canvas);
            // The scales anchor at x 375, midway between the left slot at 300 and the right slot
            // at 450.
            Place(go, 375, SlotRow, 10, 10);
            Add<WeighingScales>(go, "slotLeft", Slot<ItemSlot>("Slot_Scales_Left", go, 300, SlotRow), "slotRight", Slot<ItemSlot>("Slot_Scales_Right", go, 450, SlotRow),
                "arm", Obj("Arm", go), "supportLeft", Obj("SupportLeft", go), "supportRight", Obj("SupportRight", go));
        }

        /// <summary>The doorway to the heart of the shop: two slots for the heart's offerings, and where the camera goes through it.</summary>
        static void HeartDoorway(GameObject canvas)
        {
            GameObject go = Obj("HeartDoorway", canvas);
            Place(go, 700, SlotRow, 200, 100);
            CameraMover mover = Object.FindObjectOfType<CameraMover>();
            // Without an active CameraMover, no camera position is added and the doorway gets a
            // null cameraMover.
            if (mover != null)
            {
                GameObject pos = Obj("CameraPosition_HeartOfTheShop");
                // The position is half a screen width across and one and a half screen heights up;
                // on a 1920×1080 screen that is (960, 1620).
                pos.transform.position = new Vector3(Screen.width / 2f, Screen.height * 1.5f, 0f);
                // cameraPositions is read by reflection, copied into a list, extended by one and
                // written back as a new array, so existing positions keep their order. The cast
                // assumes the field holds a CameraPosition[].
                List<CameraPosition> positions = new List<CameraPosition>((CameraPosition[])Field(typeof(CameraMover), "cameraPositions").GetValue(mover));
                positions.Add(Add<CameraPosition>(pos, "cameraMode", CameraMode.HeartOfTheShop));
                Set(mover, "cameraPositions", positions.ToArray());
            }
            // The skeleton has no data asset. The solution lists Heart_Ember and Heart_Root, which
            // Build lays on the desk at x 560 and 660.
            Add<HeartDoorway>(go, "skeletonGraphic", Skeleton(go), "anim_Open", "open",
                "itemSlots", new[] { Slot<ItemSlot>("Slot_Heart_1", go, 650, SlotRow), Slot<ItemSlot>("Slot_Heart_2", go, 750, SlotRow) },
                "solution", new List<ItemData> { GameData.Get<ItemData>("Heart_Ember"), GameData.Get<ItemData>("Heart_Root") }, "cameraMover", mover,
                "screenTransition", canvas.GetComponentInChildren<ScreenTransition>(true), "trigger_HeartEnding", GameData.Get<NamedTrigger>("HeartOfTheShop"));
        }

        /// <summary>The compass's look: circling it while dragged brings out its needle.</summary>
        static void Compass()
        {
            GameObject visual = Prefab("CompassVisual");
            GameObject look = Obj("Default", visual);
            Add<Image>(look);
            Add<ItemVisualsUpdater>(visual, "defaultObject", look);
            // The needle is made with false as Obj's third argument. It is the only object in
            // objectsToActivate.
            GameObject needle = Obj("Needle", look, false);
            GameObject gesture = Obj("Gesture", visual);
            // The gesture tracker sets Trigger_CompassCircled, and its animation group is given 0,
            // 1 and 0.3 for the needle.
            Add<ItemGestureTracker>(gesture, "gestureDetector", Add<CircleGestureDetector>(gesture), "objectsToActivate", new[] { needle },
                "animations", Common.Group(needle, Common.Fade(needle, 0f, 1f, 0.3f)), "triggersToSet", new[] { GameData.Get<NamedTrigger>("Trigger_CompassCircled") });
            // This runs before the loop in Build creates the desk items, the Compass item among
            // them.
            GameData.Get<ItemData>("Compass").prefab = visual;
        }
    }
}
