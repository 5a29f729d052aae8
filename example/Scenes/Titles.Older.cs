/*
 * Builds the older title panel inside the title canvas. An IntroScreen holds the logo, seed,
 * press-any-key text, the bottom button row, a bloom volume and the intro slides. The save list
 * and the Quit button share one AreYouSurePopup. The screen is made before the save list, because
 * SaveGameSelector needs it, and is given the list afterwards, which closes the loop. The Load
 * Game button is made early so that it is both a field of the screen and the button the list
 * selects on exit.
 */
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The older title's panel in the title scene: IntroScreen with Continue / New Game / Load Game / Quit and the language toggles,
    /// its save list (SaveGameSelector) and the older intro slides. Its texts are NormeRio phrases (loaded by the first scene).
    /// </summary>
    public static class Titles_Older
    {
        public static void Build(GameObject canvas)
        {
            GameObject go = Obj("OlderTitle", canvas);
            AllCharacterVisits visits = GameData.Get<AllCharacterVisits>("OlderVisits");
            // One popup serves both the Quit button and each save row's delete button.
            AreYouSurePopup popup = Popup();
            GameObject seed = Obj("Seed", go);
            Add<Image>(seed);
            GameObject logo = Obj("Logo", go);
            GameObject tooltip = Text("Text_PressAnyKey", go, P("pressanykey")).gameObject;
            GameObject buttons = Obj("Buttons", go);
            // Made ahead of the screen so the same Button can go to both IntroScreen and Selector.
            Button load = Btn("Btn_LoadGame", buttons, P("loadgame"));
            Add<BtnExitToDesktop>(Button("Btn_Quit", buttons, P("quit")), "areYouSurePopupPrefab", popup.gameObject);
            LanguageToggles(buttons);
            // The fade overlay starts inactive.
            GameObject fade = Obj("Fade", go, false);
            Add<Image>(fade);
            GameObject bloom = Obj("Bloom", go);
            Volume volume = Add<Volume>(bloom);
            // The profile is made in memory at build time and holds only a Bloom override with its
            // default settings. RuntimeBloom is given the Volume, not the Bloom.
            volume.profile = ScriptableObject.CreateInstance<VolumeProfile>();
            volume.profile.Add<Bloom>();

            // C# evaluates these arguments left to right, so Slides creates OlderIntro here, and
            // Btn_Continue and Btn_NewGame are added under Buttons after Load Game, Quit and
            // Languages.
            IntroScreen screen = Add<IntroScreen>(go, "allPlants", GameData.Get<AllPlantData>("AllPlants"), "startingData", GameData.Get<StartingData>("OlderStartingData"), "allVisits", visits, "runtimeBloom", Add<RuntimeBloom>(bloom, "volume", volume), "intro", Slides(go),
                "seedEntryAnim", Add<SimpleEntryAnimVert>(seed), "logoAnim", Add<TitleLogoAnimation>(logo, "img", Add<Image>(logo)), "tooltipPulser", Add<AlphaPulser>(tooltip),
                "bottomContainer", buttons, "bottomContainerAnim", Add<SimpleEntryAnimFade>(buttons), "fadeAnim", Add<SimpleEntryAnimFade>(fade),
                "btnContinue", Btn("Btn_Continue", buttons, P("continue")), "btnNewGame", Btn("Btn_NewGame", buttons, P("newgame")), "btnLoadGame", load);
            // Set only now, because Selector needs the screen that this field belongs to.
            Set(screen, "saveGameSelector", Selector(go, screen, visits, popup, load));
        }

        static string P(string phrase)
        {
            // The translation is read once, while the panel is built, and the returned string is
            // what the text keeps.
            return LocalizationService.GetPhraseTranslation(phrase);
        }

        static Button Btn(string name, GameObject parent, string label)
        {
            // The Button helper gives a GameObject; this returns its Button component for fields
            // that take one.
            return Button(name, parent, label).GetComponent<Button>();
        }

        /// <summary>The save list: a scroll view of game groups (a title, then a row per save with its delete button).</summary>
        static GameObject Selector(GameObject parent, IntroScreen screen, AllCharacterVisits visits, AreYouSurePopup popup, Button load)
        {
            // Starts inactive, so the save list is hidden until it is opened.
            GameObject go = Obj("SaveGameSelector", parent, false);
            GameObject scroll = Obj("Scroll", go);
            // m_VerticalScrollbar is ScrollRect's serialized field for its vertical scrollbar.
            Add<ScrollRect>(scroll, "m_VerticalScrollbar", Add<Scrollbar>("Scrollbar", scroll));
            GameObject list = Obj("Saves", scroll);
            // Made with new, not added to an object; its standalone button is the Back button.
            SwitchableButton back = new SwitchableButton();
            Set(back, "button_Standalone", Btn("Btn_Back", go, P("back")));

            // Row and group are templates that SaveGameSelector receives as saveGamePrefab and
            // saveGameContainerPrefab.
            GameObject row = Prefab("SaveRow");
            Add<Image>(row);
            Add<SaveGameSelect>(row, "allVisits", visits, "text_Day", Text("Text_Day", row), "text_Date", Text("Text_Date", row), "btn", Add<Button>(row),
                "btn_DeleteSave", Btn("Btn_Delete", row, "X"), "areYouSurePopupPrefab", popup.gameObject);
            GameObject group = Prefab("SaveGroup");
            Add<SaveGameContainer>(group, "text_Title", Text("Text_Title", group));

            Add<SaveGameSelector>(go, "introScreen", screen, "container", list.transform, "saveGamePrefab", row, "saveGameContainerPrefab", group,
                "anims", new EntryAnimBase[] { Add<SimpleEntryAnimFade>(go, "time", 0.3f) }, "btn_Back", back, "btn_ClickableBackground", Add<Button>(scroll),
                "buttonToSelectOnExit", load, "onExitSaveGameEvent", Asset<GameEvent>("OnExitSaveGame"));
            return go;
        }

        /// <summary>The older intro: three slides, each faded in, and the continue prompt that appears after a while.</summary>
        static GameObject Slides(GameObject parent)
        {
            GameObject go = Obj("OlderIntro", parent, false);
            // Three slides, whose phrases follow i + 1: intro_1 to intro_3.
            GameObject[] slides = new GameObject[3];
            for (int i = 0; i < slides.Length; i++)
            {
                slides[i] = Obj("Slide" + (i + 1), go);
                // Each slide's text fades in on enable, unlike the other fades here, which keep
                // their default.
                Add<SimpleEntryAnimFade>(Text("Text_Slide", slides[i], P("intro_" + (i + 1))).gameObject, "animateOnEnable", true);
            }
            GameObject tooltip = Text("Text_Continue", go, P("continue")).gameObject;
            // The intro's continue button has an empty label; the separate Text_Continue gives the
            // prompt.
            Button next = Btn("Btn_IntroContinue", go, "");
            GameObject fade = Obj("IntroFade", go, false);
            Add<Image>(fade);
            Add<Intro>(go, "introScenes", slides, "fadeAnim", Add<SimpleEntryAnimFade>(fade), "continueTooltipAnim", Add<SimpleEntryAnimFade>(tooltip),
                "aButtonAnim", Add<SimpleEntryAnimFade>(next.gameObject), "continueTooltipPulse", Add<AlphaPulser>(tooltip), "btn_Continue", next);
            return go;
        }

        static AreYouSurePopup Popup()
        {
            GameObject go = Prefab("AreYouSurePopup");
            return Add<AreYouSurePopup>(go, "powerIcon", Obj("PowerIcon", go), "text_Title", Text("Text_Title", go), "text_Body", Text("Text_Body", go),
                "btn_OK", Btn("Btn_OK", go, P("yes")), "btn_Cancel", Btn("Btn_Cancel", go, P("no")), "anims", new EntryAnimBase[] { Add<SimpleEntryAnimFade>(go, "time", 0.3f) });
        }

        /// <summary>A toggle per language; the current one is switched on at start.</summary>
        static void LanguageToggles(GameObject parent)
        {
            GameObject go = Obj("Languages", parent);
            GameEvent resetHint = Asset<GameEvent>("OnResetHintButton");
            // Read at build time, so there is one toggle per locale then available, in list order;
            // no locales gives an empty array.
            var locales = LocalizationSettings.AvailableLocales.Locales;
            LanguageToggle_Mine[] toggles = new LanguageToggle_Mine[locales.Count];
            for (int i = 0; i < toggles.Length; i++)
            {
                string code = locales[i].Identifier.Code;
                GameObject toggle = Obj("Toggle_" + code, go);
                toggles[i] = Add<LanguageToggle_Mine>(toggle, "OnResetHintButtonEvent", resetHint, "toggle", Add<Toggle>(toggle), "text", Text("Label", toggle, locales[i].LocaleName),
                    "locale", (NormeRio.Localization.Locale)code);
            }
            // Added after the loop so LanguageSelect gets every toggle at once.
            Add<LanguageSelect>(go, "toggles", toggles);
        }
    }
}
