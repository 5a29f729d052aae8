using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The shop's day: the weather outside the window, the End Day button with the endings it can start instead, and the
    /// ending screen (older EndingHandler) that plays one, with its item panel for the add-to-slot key.
    /// </summary>
    public static class Scene_Main_Days
    {
        public static void Build(GameObject canvas)
        {
            DaysData days = GameData.Get<DaysData>("DaysData");
            Weather(canvas, days);
            EventWithTriggers casket = new EventWithTriggers
            {
                requiredTriggers = new[] { new TriggerCheck { trigger = GameData.Get<NamedTrigger>("CasketOpened") },
                    new TriggerCheck { trigger = GameData.Get<ItemRequiredTrigger>("CasketOwned") } },
                eventData = GameData.Get<EndingData>("Ending_Casket")
            };
            EndingHandler ending = Ending(canvas);
            Add<EndDayButton>(Button("EndDayButton", canvas, L("UI/endDay")), "allVisits", days, "endingHandler", ending,
                "eventsToTriggerOnEndingDay", new[] { casket }, "screenTransition", canvas.GetComponentInChildren<ScreenTransition>(true));
            Set(Object.FindObjectOfType<ItemAutoSlotAdder>(), "endingHandler", ending,
                "endingItemRequiredPanel", Scene_Main_Visits.RequiredPanel(ending.gameObject, "Ending_ItemSlot", false));
        }

        /// <summary>The window: the outside picture with its rain material, rain and dry-day objects, the light and the lightning.</summary>
        static void Weather(GameObject canvas, DaysData days)
        {
            GameObject window = Obj("Window", canvas);
            GameObject lightning = Obj("Lightning", window);
            Add<WeatherHandler>(window, "image_Overlay", Add<Image>("Overlay", window), "rawImage_Outside", Add<RawImage>("Outside", window),
                "material_LightRain", new Material(Shader.Find("Rain")) { name = "LightRain" }, "material_HeavyRain", new Material(Shader.Find("Rain")) { name = "HeavyRain" },
                "allVisits", days, "rainObjects", new[] { Obj("Rain", window) }, "notRainObjects", new[] { Obj("Sunbeams", window) },
                "lightningLight", Add<Light2D>("LightningLight", lightning), "lightningHighlight", Add<Image>("LightningHighlight", lightning),
                "outsideLight", Add<Light2D>("OutsideLight", window));
        }

        /// <summary>The ending screen: title, entries scrolling up a column, fades, and the click that goes on (the UI Click action).</summary>
        static EndingHandler Ending(GameObject canvas)
        {
            GameObject go = Obj("EndingHandler", canvas);
            GameObject column = Obj("Entries", go);
            GameObject text = Prefab("EndingEntry_Text");
            Add<EndingEntry_Text>(text, "image_Sketch", Add<Image>("Sketch", text), "text_Entry", Text("Text_Entry", text));
            GameObject title = Obj("EndingTitle", go);
            return Add<EndingHandler>(go, "title", Add<EndingEntry_Title>(title, "text_Title", Text("Text_Title", title)),
                "flashAnim", Add<SimpleEntryAnimFade>(Obj("Flash", go)), "fadeAnim", Add<SimpleEntryAnimFade>(Obj("Fade", go)),
                "introAnims", new EntryAnimBase[] { Add<SimpleEntryAnimFade>(Obj("Background", go)) }, "container", column.transform, "outerContainer", go.transform,
                "entry_TextPrefab", text, "clickToContinueTooltip", Obj("ClickToContinue", go),
                "characterEvent", Object.FindObjectOfType<CharacterEvent>(), "playerInput", Object.FindObjectOfType<PlayerInput>());
        }
    }
}
