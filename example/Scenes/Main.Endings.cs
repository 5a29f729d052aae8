/*
 * Builds the ending screen under the shop canvas, the three plant-slot handlers that an ending can
 * call up, and a separate epilogue handler. Build returns the EndingHandler so that other builders
 * can hold it. Each slot handler receives the handler as endingHandler. The handler receives each
 * slot handler back through its own fields after they are created, so the links run both ways.
 * TextEntry and CharacterEntry make the two entry prefabs, which the handler keeps as templates.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The ending screen with its entries, the plant slots an ending asks for (one, several, a choice), and the epilogue.</summary>
    public static class MainEndings
    {
        public static EndingHandler Build(GameObject root, PlayerInput input, WrongPlantHandler wrong, CharacterEvent characterEvent, CharacterVisitHandler visits)
        {
            GameObject go = Obj("EndingHandler", root);
            GameObject outer = Obj("Entries", go);
            GameObject title = Obj("Title", go);
            // Fade and Flash start inactive (false), and each gets its own fade in the Add call
            // below.
            GameObject fade = Obj("Fade", go, false), flash = Obj("Flash", go, false);
            // Older.Fade also puts an Image on the handler root when it has no Graphic. This 0.5
            // second fade, with animateOnEnable set, is the handler's only intro animation.
            SimpleEntryAnimFade intro = Older.Fade(go, 0.5f);
            intro.animateOnEnable = true;
            EndingHandler handler = Add<EndingHandler>(go, "allVisits", GameData.Get<AllCharacterVisits>("OlderVisits"), "flashAnim", Older.Fade(flash), "fadeAnim", Older.Fade(fade),
                "introAnims", new EntryAnimBase[] { intro }, "container", Obj("Container", outer).transform, "outerContainer", outer.transform,
                "entry_TextPrefab", TextEntry(), "entry_CharacterPrefab", CharacterEntry(), "clickToContinueTooltip", Text("ClickToContinue", go, "Click to continue").gameObject,
                "title", Add<EndingEntry_Title>(title, "text_Title", Text("Text_Title", title)), "characterVisitHandler", visits, "characterEvent", characterEvent, "playerInput", input);

            // All three slot handlers share this one OnPlantIdentified event asset.
            GameEvent identified = GameData.Get<GameEvent>("OnPlantIdentified");
            GameObject single = Obj("SingleSlotHandler", root);
            // The single slot passes true for elixirs, so it can take an elixir as well as a
            // plant. The shrine and choice slots cannot.
            handler.singleSlotHandler = Add<SingleSlotHandler>(single, "onPlantIdentified", identified, "wrongPlantHandler", wrong, "endingHandler", handler,
                "plantSlot", Older.Slot("SingleSlot", single, 0, 0, true), "btn_OK", Older.Button("Button_SingleSlotOK", single, "OK"), "label", Older.Label("Label", single));
            GameObject shrine = Obj("ShrineHandler", root);
            // The shrine's two slots sit 100 units either side of centre, at x = -100 and x = 100.
            handler.shrineHandler = Add<ShrineHandler>(shrine, "onPlantIdentified", identified, "wrongPlantHandler", wrong, "endingHandler", handler,
                "plantSlots", new[] { Older.Slot("ShrineSlot_1", shrine, -100, 0), Older.Slot("ShrineSlot_2", shrine, 100, 0) }, "btn_OK", Older.Button("Button_ShrineOK", shrine, "OK"));
            GameObject choice = Obj("ChoiceSlotHandler", root);
            handler.choiceSlotHandler = Add<ChoiceSlotHandler>(choice, "onPlantIdentified", identified, "wrongPlantHandler", wrong, "endingHandler", handler,
                "plantSlot", Older.Slot("ChoiceSlot", choice, 0, 0), "btn_OK", Older.Button("Button_ChoiceOK", choice, "OK"),
                "labels", new[] { Older.Label("Label_1", choice), Older.Label("Label_2", choice) });

            GameObject black = Obj("FadeToBlack", root, false);
            // The handcuffs object only gets an Image. It is passed to the epilogue as a prefab
            // and is not placed under root.
            GameObject handcuffs = Prefab("Handcuffs");
            Add<Image>(handcuffs);
            // The EpilogueHandler that Add returns is not kept here, and nothing else in this
            // method refers to it.
            Add<EpilogueHandler>("EpilogueHandler", root, "carnivorousTorren", GameData.Get<PlantData>("Plant_Snapjaw"), "fadeToBlack", Older.Fade(black, 1f),
                "handcuffsPrefab", handcuffs, "UICanvas", root.transform);
            return handler;
        }

        static GameObject TextEntry()
        {
            // Text entries are 1000 by 200 units. Character entries below are 1000 by 300 and hold
            // a skeleton as well as two texts.
            GameObject go = Prefab("EndingEntry_Text");
            ((RectTransform)go.transform).sizeDelta = new Vector2(1000, 200);
            Add<EndingEntry_Text>(go, "text_Entry", Text("Text_Entry", go), "image_Sketch", Add<Image>("Image_Sketch", go));
            return go;
        }

        static GameObject CharacterEntry()
        {
            GameObject go = Prefab("EndingEntry_Character");
            ((RectTransform)go.transform).sizeDelta = new Vector2(1000, 300);
            Add<EndingEntry_Character>(go, "text_Name", Text("Text_Name", go), "text_Entry", Text("Text_Entry", go), "skeletonGraphic", Older.Skeleton(Obj("Character", go)));
            return go;
        }
    }
}
