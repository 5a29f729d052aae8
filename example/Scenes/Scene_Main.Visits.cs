/*
 * Builds the customer-facing half of the shop scene on the given canvas. It reuses objects an
 * earlier builder may already have placed in the scene (transition, narration, dread, mode
 * tracker, camera mover, cursor) and creates the rest. Build shares one set of blur, overlay
 * container, bios, dread handler, shelves and givers between two event panels: the character
 * event, driven by CharacterVisitHandler from the days data, and the map event, handed to
 * Scene_Main_Explore. Private helpers build the overlay, speech and multi-slot prefabs. The
 * CharacterData and ItemsRequiredSpecialEvent data assets are written to directly.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The shop's customer side: the visiting character and the visit's event panel (speech, item required slot, OK button),
    /// the givers of items and pages with their overlays, dread, the character bios, and the clue card that expires on a
    /// trigger. Builds the notebook, explore and letter parts too.
    /// </summary>
    public static class Scene_Main_Visits
    {
        public static void Build(GameObject canvas, FlatSurface desk, Counter counter, DragContainer drag, Item wrapper, ItemGiver giver)
        {
            // Looked up, not built: whatever ScreenTransition the scene already holds is passed to
            // a DreadHandler if one has to be built below.
            ScreenTransition transition = Object.FindObjectOfType<ScreenTransition>();
            // Narration is built only when no NarrationHandler exists yet, so a scene that already
            // has one does not get a second.
            if (Object.FindObjectOfType<NarrationHandler>() == null) Common.Narration(canvas);
            // A second shelf beside the desk bell, 260 by 180 pixels centred at (210, 420); both
            // event panels receive it as their rightOfBellShelf.
            Shelf rightOfBell = Location<Shelf>("Shelf_RightOfBell", canvas, 210, 420, 260, 180);
            GameObject overlays = Obj("Overlays", canvas);
            BackgroundBlurSetter blur = Blur(canvas);
            GameObject characters = Obj("Characters", canvas);
            CharacterAnimationHandler animations = Characters(characters);

            // The giver arrives from Scene_Main already holding its drag container, counter and
            // wrapper; here it gets the same blur and overlay parent that every other overlay in
            // this method uses.
            Set(giver, "backgroundBlur", blur, "overlayContainer", overlays.transform, "itemDiscoveredPrefab", ItemDiscoveredPrefab());
            ItemPageGiver pageGiver = Add<ItemPageGiver>("ItemPageGiver", canvas, "backgroundBlur", blur, "allItems", GameData.Get<AllItems>("AllItems"),
                "overlayContainer", overlays.transform, "newPagePrefab", NewPagePrefab());
            // An existing DreadHandler is reused; only when none is found is a new meter, token
            // effect and handler built on this canvas.
            DreadHandler dread = Object.FindObjectOfType<DreadHandler>() ?? Dread(canvas, transition);
            ModeTracker modeTracker = Object.FindObjectOfType<ModeTracker>();
            CameraMover cameraMover = Object.FindObjectOfType<CameraMover>();

            CharacterBios bios = Bios(canvas, animations);
            ItemsRequiredPanel itemsRequired = ItemsRequiredPrefab();
            // One multi-slot panel prefab is built and written into every
            // ItemsRequiredSpecialEvent asset, so all such events share it.
            foreach (ItemsRequiredSpecialEvent e in GameData.All<ItemsRequiredSpecialEvent>()) e.itemsRequiredPrefab = itemsRequired;
            GameObject eventRoot = Obj("CharacterEvent", canvas);
            GameObject speech = Obj("Speech", eventRoot);
            SpeechHandler speechHandler = Add<SpeechHandler>("SpeechHandler", canvas, "characterAnimationHandler", animations,
                "speechContainer", speech.transform, "speechBubblePrefab", SpeechBubblePrefab());
            // Add applies the EventFields pairs, which set visuals to the event panel alone; the
            // next line reads that panel back as visuals[0], so it must run after this one.
            CharacterEvent characterEvent = Add<CharacterEvent>(eventRoot, EventFields(eventRoot, bios, dread, counter, rightOfBell, giver, pageGiver, overlays, blur));
            // The speech container is put in front of the panel, giving the character event two
            // visual roots where the map event keeps only its panel.
            Set(characterEvent, "visuals", new[] { speech, characterEvent.visuals[0] }, "speechHandler", speechHandler, "characterAnimationHandler", animations);
            Add<CharacterVisitHandler>("CharacterVisitHandler", canvas, "allVisits", GameData.Get<DaysData>("DaysData"), "characterEvent", characterEvent,
                "biosButton", BiosButton(canvas, bios));

            GameObject mapRoot = Obj("MapEvent", canvas);
            // A second EventFields call gives the map event its own panel, OK button and item
            // slot, whose ID becomes MapEvent_ItemSlot against CharacterEvent_ItemSlot above, so
            // the two saved slots stay apart; bios, dread, shelves, givers and blur are the same
            // objects.
            MapEvent mapEvent = Scene_Main_Explore.Build(canvas, mapRoot, EventFields(mapRoot, bios, dread, counter, rightOfBell, giver, pageGiver, overlays, blur),
                desk, drag, wrapper, modeTracker, cameraMover);
            // A SoftwareCursor already in the scene is reused, otherwise one is built; the slot
            // adder gets both events and the camera mover found above.
            Add<ItemAutoSlotAdder>("ItemAutoSlotAdder", canvas, "softwareCursor", Object.FindObjectOfType<SoftwareCursor>() ?? Cursor(canvas),
                "characterEvent", characterEvent, "mapEvent", mapEvent, "cameraMover", cameraMover);
            Scene_Main_Notebook.Build(desk, wrapper);
            Scene_Main_Letters.Build(wrapper);
            ClueCard(canvas, desk, wrapper);
        }

        /// <summary>The fields CharacterAndMapEventBase takes from the scene: its panel (item slot, use button, OK button) built under root.</summary>
        static object[] EventFields(GameObject root, CharacterBios bios, DreadHandler dread, Counter counter, Shelf rightOfBell, ItemGiver giver,
            ItemPageGiver pageGiver, GameObject overlays, BackgroundBlurSetter blur)
        {
            // Panel holds Buttons with the OK button, the item-required panel and the
            // SpecialItemsRequired container, so the panel's fade and visibility cover all of
            // them.
            GameObject panel = Obj("Panel", root);
            GameObject buttons = Obj("Buttons", panel);
            GameObject ok = Button("Button_OK", buttons, "OK");
            // RequiredPanel puts its use button at this same (1750, 540), below the 240-pixel item
            // slot at (1750, 700).
            ok.transform.position = new Vector3(1750, 540, 0);
            // The slot ID comes from the root's name, e.g. root CharacterEvent gives
            // CharacterEvent_ItemSlot, so each event's slot saves under its own ID.
            ItemRequiredPanel required = RequiredPanel(panel, root.name + "_ItemSlot");
            // Alternating field-name and value pairs for Add; the four GameEvent assets are
            // fetched by name, so both events raise the same enter and exit events.
            return new object[] { "characterBios", bios, "dreadHandler", dread, "centralShelf", counter, "rightOfBellShelf", rightOfBell,
                "visuals", new[] { panel }, "buttonVisuals", buttons, "entryAnimations", new SimpleAnimation[] { Common.Fade(panel, 0f, 1f, 0.3f) },
                "itemRequiredPanel", required, "specialItemsRequiredContainer", Obj("SpecialItemsRequired", panel).transform,
                "itemGiver", giver, "itemPageGiver", pageGiver, "overlayContainer", overlays.transform, "backgroundBlur", blur, "button_ok", ok.GetComponent<Button>(),
                "okButtonAnims", new SimpleAnimation[] { Common.Fade(ok, 0f, 1f, 0.3f) }, "event_OnStartedToEnterEvent", GameData.Get<GameEvent>("OnStartedToEnterEvent"),
                "event_OnEnteredEvent", GameData.Get<GameEvent>("OnEnteredEvent"), "event_OnStartedToExitEvent", GameData.Get<GameEvent>("OnStartedToExitEvent"),
                "event_OnExitedEvent", GameData.Get<GameEvent>("OnExitedEvent") };
        }

        /// <summary>The panel that asks for an item: its slot (saved under slotID), labels and use button.</summary>
        public static ItemRequiredPanel RequiredPanel(GameObject parent, string slotID, bool active = true)
        {
            // active lets a caller build the panel hidden; by default it starts active.
            GameObject required = Obj("ItemRequiredPanel", parent, active);
            GameObject slot = Obj("ItemSlot", required);
            RectTransform slotRect = (RectTransform)slot.transform;
            slotRect.position = new Vector3(1750, 700, 0);
            slotRect.sizeDelta = new Vector2(240, 240);
            Add<Image>(slot);
            GameObject use = Button("Button_UseItem", required, "Use");
            use.transform.position = new Vector3(1750, 540, 0);
            // The slot's UniqueID carries slotID, and a fresh ItemIdentified overlay prefab is
            // built on each call, so every required panel owns its own.
            return Add<ItemRequiredPanel>(required, "itemSlot", Add<ItemSlot>(slot, "uniqueID", Add<UniqueID>(slot, "id", slotID)),
                "button_UseItem", use.GetComponent<Button>(), "label1", Label("Label1", required), "label2", Label("Label2", required),
                "mainEnterAnims", Common.Group(required, Common.Fade(required, 0f, 1f, 0.3f)), "buttonEnterAnims", Common.Group(use, Common.Fade(use, 0f, 1f, 0.3f)),
                "narration_WrongItem", "Narration/wrong_item", "itemIdentifiedPrefab", ItemIdentifiedPrefab());
        }

        /// <summary>The special panel that asks for several items at once, one slot each, with a use button once all are filled.</summary>
        static ItemsRequiredPanel ItemsRequiredPrefab()
        {
            GameObject go = Prefab("ItemsRequiredPanel");
            // The animation array is sized from slots.Length, so changing the slot count here
            // keeps one animation per slot.
            ItemSlot[] slots = new ItemSlot[2];
            AnimationGroup[] anims = new AnimationGroup[slots.Length];
            for (int i = 0; i < slots.Length; i++)
            {
                // Slots step 200 pixels right: i = 0 gives x 700, i = 1 gives x 900, each 160 by
                // 160 at y 160, with IDs ItemsRequiredSlot1 and ItemsRequiredSlot2.
                slots[i] = Location<ItemSlot>("ItemsRequiredSlot" + (i + 1), go, 700 + 200 * i, 160, 160, 160);
                slots[i].canSaveLocationHere = false;
                // Slot animations fade from 1 to 0 over 0.3 s, the reverse of the button's 0 to 1
                // entry fade below.
                anims[i] = Common.Group(slots[i].gameObject, Common.Fade(slots[i].gameObject, 1f, 0f, 0.3f));
            }
            GameObject use = Button("Button_UseItems", go, "Use");
            // localPosition, unlike the slots' world position, puts the button 800 units right of
            // the panel's own origin.
            use.transform.localPosition = new Vector3(800, 0, 0);
            // Narration keys go in as strings, as RequiredPanel passes its single wrong-item key;
            // there is one key per wrong-answer case the field names describe.
            return Add<ItemsRequiredPanel>(go, "narration_WrongItems_AllCorrectButWrongPlaces", "Narration/wrong_places", "narration_WrongItems_1", "Narration/wrong_items_1",
                "narration_WrongItems_2", "Narration/wrong_items_2", "narration_WrongItems_Many", "Narration/wrong_items_many", "itemSlots", slots,
                "button_UseItem", use.GetComponent<Button>(), "itemSlotAnims", anims, "buttonEnterAnims", Common.Group(use, Common.Fade(use, 0f, 1f, 0.3f)));
        }

        static ItemRequiredLabel Label(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            return Add<ItemRequiredLabel>(go, "text_ItemName", Text("Text_ItemName", go));
        }

        /// <summary>The customers' skeletons, one per body type; the characters of the data are drawn by the first.</summary>
        public static CharacterAnimationHandler Characters(GameObject parent)
        {
            string[] bodies = { "F01", "F02", "F03", "M01", "M02", "M03", "Cat" };
            // Field name and skeleton alternate, so seven bodies make fourteen entries: index 2i
            // holds the field name and 2i+1 the graphic, e.g. i = 6 puts
            // skeletonGraphic_Character_Cat at 12 and its graphic at 13.
            object[] fields = new object[bodies.Length * 2];
            for (int i = 0; i < bodies.Length; i++)
            {
                fields[i * 2] = "skeletonGraphic_Character_" + bodies[i];
                // Each body gets its own child object and the skeleton asset named Skeleton_ plus
                // the body code.
                fields[i * 2 + 1] = Add<SkeletonGraphic>("Character_" + bodies[i], parent, "skeletonDataAsset", Asset<SkeletonDataAsset>("Skeleton_" + bodies[i]));
            }
            CharacterAnimationHandler handler = Add<CharacterAnimationHandler>(parent, fields);
            // Every CharacterData asset is pointed at the F01 skeleton asset, which the Add above
            // must already have set; the other six skeletons are assigned to no character here.
            foreach (CharacterData c in GameData.All<CharacterData>())
                c.skeletonDataAsset = handler.skeletonGraphic_Character_F01.skeletonDataAsset;
            return handler;
        }

        static GameObject SpeechBubblePrefab()
        {
            GameObject go = Prefab("SpeechBubble");
            Add<SpeechBubble>(go, "text", Text("Text_Speech", go));
            return go;
        }

        /// <summary>A prefab button (Image, Button) for a ButtonClickHandler.</summary>
        public static GameObject ButtonPrefab(string name)
        {
            GameObject go = Prefab(name);
            Add<Image>(go);
            Add<Button>(go);
            return go;
        }

        /// <summary>A DynamicUIButton whose mouse-scheme button is the child NAME_Mouse.</summary>
        public static GameObject DynamicButton(string name, GameObject parent, string label)
        {
            GameObject go = Obj(name, parent);
            // Only the mouse-and-keyboard entry is filled, so the DynamicUIButton has a single
            // scheme; the visible button is the child named name plus _Mouse.
            ItemWithControlScheme<Button> mouse = new ItemWithControlScheme<Button> { item = Button(name + "_Mouse", go, label).GetComponent<Button>(),
                controlScheme = SystemSpecificControlScheme.MouseAndKeyboard };
            Add<DynamicUIButton>(go, "items", new[] { mouse });
            return go;
        }

        static ItemIdentified ItemIdentifiedPrefab()
        {
            GameObject go = Prefab("ItemIdentified");
            // The clue explanation is a separate prefab, a TextLayout handed to the overlay beside
            // the Clues container.
            GameObject clue = Prefab("ClueExplanation");
            Add<TextLayout>(clue, "text", Text("Text", clue));
            ItemIdentified overlay = Add<ItemIdentified>(go, "text_ItemName", Text("Text_ItemName", go), "text_ItemDesc", Text("Text_ItemDesc", go),
                "cluesHeading", Obj("CluesHeading", go), "itemContainer", Obj("ItemContainer", go).transform, "prefab_ClueExplanation", clue.GetComponent<TextLayout>(),
                "clueExplanationContainer", Obj("Clues", go).transform, "anims", Common.Group(go, Common.Fade(go, 1f, 0f, 0.3f)));
            // The Continue button is a DynamicButton whose exit handler holds the overlay it
            // closes.
            Add<ItemIdentifiedExitButton>(DynamicButton("Button_ExitIdentified", go, "Continue"), "itemIdentified", overlay);
            return overlay;
        }

        static ItemDiscovered ItemDiscoveredPrefab()
        {
            GameObject go = Prefab("ItemDiscovered");
            // Given its own Canvas, as NewPage is, unlike ItemIdentified.
            Add<Canvas>(go);
            ItemDiscovered overlay = Add<ItemDiscovered>(go, "itemContainer", Obj("ItemContainer", go).transform, "text_ItemDiscovered", Text("Text_ItemDiscovered", go),
                "anims", Common.Group(go, Common.Fade(go, 1f, 0f, 0.3f)), "singleItemText", "UI/itemDiscovered", "multiItemText", "UI/itemsDiscovered");
            Add<ItemDiscoveredExitButton>(DynamicButton("Button_ExitDiscovered", go, "Continue"), "itemDiscovered", overlay);
            return overlay;
        }

        static NewPage NewPagePrefab()
        {
            GameObject go = Prefab("NewPage");
            Add<Canvas>(go);
            GameObject tooltip = Obj("Tooltip", go);
            return Add<NewPage>(go, "image_Page", Add<Image>("Image_Page", go), "tooltipTextAnim", Add<SimpleEntryAnimFade>(tooltip, "time", 0.3f),
                "tooltipSwitchAnim", Add<SimpleEntryAnimFade>(Obj("TooltipSwitch", go), "time", 0.3f));
        }

        static BackgroundBlurSetter Blur(GameObject canvas)
        {
            GameObject go = Obj("BackgroundBlur", canvas);
            VolumeProfile profile = Asset<VolumeProfile>("BlurProfile");
            // Add puts a DepthOfField override on the BlurProfile asset itself, which the new
            // Volume then uses.
            profile.Add<DepthOfField>();
            Volume volume = Add<Volume>(go);
            volume.profile = profile;
            // The giver, page giver and both events all share this one setter.
            return Add<BackgroundBlurSetter>(go, "backgroundBlur", volume);
        }

        /// <summary>Dread: tokens fly from where it is earned into the insanity meter, a mark per point; a full meter ends the game.</summary>
        static DreadHandler Dread(GameObject canvas, ScreenTransition transition)
        {
            GameObject meter = Obj("InsanityMeter", canvas);
            // Forty fills, Fill1 to Fill40, and maxAmount 40 below give one fill per point; the
            // two numbers must change together to keep that.
            GameObject[] fills = new GameObject[40];
            for (int i = 0; i < fills.Length; i++) fills[i] = Obj("Fill" + (i + 1), meter);
            GameObject token = Prefab("DreadToken");
            Add<Image>(token);
            // The token prefab carries its own TokenMover wired to the OnDreadTokenApplied event
            // asset.
            Add<TokenMover>(token, "onTokenAppliedEvent", GameData.Get<GameEvent>("OnDreadTokenApplied"));
            TokenEffect effect = Add<TokenEffect>("DreadTokens", canvas, "tokenPrefab", token, "target", meter.transform);
            // The parent field names the effect's own transform, so it can be set only after Add
            // has created the effect.
            Set(effect, "parent", effect.transform);
            // The handler gets whatever ScreenTransition Build found, null when the scene had
            // none.
            return Add<DreadHandler>("DreadHandler", canvas, "tokenEffect", effect, "insanityMeter", Add<InsanityMeter>(meter, "maxAmount", 40f, "fills", fills),
                "screenTransition", transition);
        }

        static SoftwareCursor Cursor(GameObject canvas)
        {
            GameObject go = Obj("SoftwareCursor", canvas);
            // The PlayerInput is looked up in the scene, and the cursor is bound to this canvas's
            // Canvas and RectTransform.
            return Add<SoftwareCursor>(go, "cursorImage", Add<Image>(go), "playerInput", Object.FindObjectOfType<UnityEngine.InputSystem.PlayerInput>(),
                "cursorTransform", go.transform, "canvas", canvas.GetComponent<Canvas>(), "canvasRectTransform", canvas.transform);
        }

        /// <summary>The bios overlay: a card per character met, the selected one's role, name, bio and the chat log of their visits.</summary>
        static CharacterBios Bios(GameObject canvas, CharacterAnimationHandler animations)
        {
            GameObject go = Obj("CharacterBios", canvas);
            // Each bio card is a button prefab with a highlight child and a card image; its select
            // and deselect groups carry no fade.
            GameObject card = ButtonPrefab("BioCard");
            BioCard bioCard = Add<BioCard>(card, "highlight", Obj("Highlight", card), "image_Card", Add<Image>("Image_Card", card),
                "onSelectedAnims", Common.Group(card), "onDeselectedAnims", Common.Group(card));
            GameObject top = Obj("TopSection", go), text = Obj("TextSection", go);
            GameObject log = Obj("ChatLog", text);
            GameObject dayTitle = Prefab("ChatLog_DayTitle"), visit = Prefab("ChatLog_Visit");
            // The chat log reads the same DaysData as CharacterVisitHandler and lays entries out
            // with a day-title prefab and a visit prefab.
            ChatLog chatLog = Add<ChatLog>(log, "allVisits", GameData.Get<DaysData>("DaysData"), "container", Obj("Entries", log).transform, "string_DayText", "Days/day",
                "prefab_DayTitle", Add<TextLayout>(dayTitle, "text", Text("Text", dayTitle)), "prefab_Visit", Add<TextLayout>(visit, "text", Text("Text", visit)));
            // The bios list every CharacterData asset and share the animation handler that shows
            // visitors.
            return Add<CharacterBios>(go, "topSection", top, "textSection", text, "button_Back", DynamicButton("Button_BiosBack", go, "Back").GetComponent<DynamicUIButton>(),
                "entryAnims", Common.Group(go, Common.Fade(go, 0f, 1f, 0.3f)), "prefab_BioCard", bioCard, "cardContainer", Obj("Cards", go).transform,
                "characters", GameData.All<CharacterData>().ToArray(), "characterAnimationHandler", animations,
                "text_Role", Text("Text_Role", text), "text_CharacterName", Text("Text_CharacterName", text), "text_CharacterBio", Text("Text_CharacterBio", text), "chatLog", chatLog,
                "image_Icon", Add<Image>("Image_Icon", top), "image_TopBackground", Add<Image>("Image_TopBackground", top), "image_TopBackground_New", Add<Image>("Image_TopBackground_New", top),
                "image_MainBackground", Add<Image>("Image_MainBackground", top), "image_MainBackground_New", Add<Image>("Image_MainBackground_New", top),
                "onSelectedAnims", Common.Group(top));
        }

        static CharacterBiosButton BiosButton(GameObject canvas, CharacterBios bios)
        {
            GameObject go = Button("CharacterBiosButton", canvas, "Bios");
            // characterBios takes the bios GameObject, not the component, along with a NewIcon
            // child and its animation group.
            return Add<CharacterBiosButton>(go, "newIcon", Obj("NewIcon", go), "characterBios", bios.gameObject, "onNewAnims", Common.Group(Obj("NewAnims", go)));
        }

        /// <summary>The clue card on the desk, retired by ClueCardExpireHandler when its trigger is set.</summary>
        static void ClueCard(GameObject canvas, FlatSurface desk, Item wrapper)
        {
            // A separate object holds a PageTextureCreator with its own Camera, passed to the
            // handler as the clue card texture creator.
            GameObject creator = Obj("ClueCardTextureCreator", canvas);
            GameObject anim = Prefab("ClueCardExpireAnimation");
            ClueCardExpireAnimation expire = Add<ClueCardExpireAnimation>(anim, "image_ClueCardTexture", Add<RawImage>("Image_Card", anim), "particlesObject", Obj("Particles", anim),
                "anims", Common.Group(anim, Common.Fade(anim, 1f, 0f, 0.5f)));
            Add<ClueCardExpireHandler>("ClueCardExpireHandler", canvas, "animContainer", Obj("ClueCardAnims", canvas).transform,
                "clueCardTextureCreator", Add<PageTextureCreator>(creator, "cam", Add<Camera>("Camera", creator)), "prefab_ClueCardExpireAnimation", expire,
                "allItems", GameData.Get<AllItems>("AllItems"));
            // Clue_Mill is placed on the desk through the public PlaceItem, which instances the
            // wrapper prefab.
            PlaceItem(wrapper, desk, "Clue_Mill");
        }

        /// <summary>An item placed in the scene on a location, as the scene file holds it.</summary>
        public static Item PlaceItem(Item wrapper, ItemLocation location, string itemName, GameObject visual = null)
        {
            ItemData data = GameData.Get<ItemData>(itemName);
            // The wrapper prefab is instantiated as a child of the location, so the item sits
            // under that location in the hierarchy.
            Item item = Object.Instantiate(wrapper, location.transform);
            item.name = "ItemWrapper_" + itemName;
            // With no visual given, the data's prefab is instantiated; a given visual is moved
            // under the item keeping its local position, rotation and scale.
            if (visual == null) visual = Object.Instantiate(data.prefab, item.transform);
            else visual.transform.SetParent(item.transform, false);
            // Fields are set by name, so _itemData and itemObj must match the Item's field names
            // exactly.
            Set(item, "_itemData", data, "itemObj", visual);
            return item;
        }

        /// <summary>
        /// Same layout as Scene_Main's private Location, but for any ItemLocation, such as
        /// ItemSlot, rather than only StorageAreas.
        /// </summary>
        public static T Location<T>(string id, GameObject parent, float x, float y, float width, float height) where T : ItemLocation
        {
            GameObject go = Obj(id, parent);
            RectTransform rt = (RectTransform)go.transform;
            rt.position = new Vector3(x, y, 0f);
            rt.sizeDelta = new Vector2(width, height);
            Add<Image>(go);
            // The UniqueID is the id passed in, also the object's name; two locations built with
            // one id share that ID.
            return Add<T>(go, "uniqueID", Add<UniqueID>(go, "id", id));
        }

        public static Sprite Picture(int width, int height)
        {
            // A blank texture of the given size becomes a sprite covering all of it, pivot at the
            // centre.
            return UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>A renderer of the given type with its own material.</summary>
        public static T Model<T>(string name, GameObject parent) where T : Renderer
        {
            T renderer = Add<T>(name, parent);
            // Each renderer gets a new material from the URP Lit shader, named after the object,
            // so no two models share one.
            renderer.material = new Material(Shader.Find("Universal Render Pipeline/Lit")) { name = name };
            return renderer;
        }

        public static AnimationClip Clip(string name, float length)
        {
            return new AnimationClip { name = name, length = length };
        }
    }
}
