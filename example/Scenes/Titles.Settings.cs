/*
 * Builds the settings module and a SettingsManager on the title canvas. Build makes the tab bar,
 * and for each of three tabs Tab makes a page and fills it through the delegate it receives
 * (Sound, Visuals or Gameplay). Each setting on a page comes from Slider, Toggle or Multi, which
 * add their handler along with a text for the value. The quit button and the manager use the
 * overlay and confirmation module built in Titles_Menus. FontMap stands apart; Titles_Menus uses
 * it for the title text.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The settings overlay: SettingsManager and its module, with the sound, visuals and gameplay tabs and the quit button.</summary>
    public static class Titles_Settings
    {
        public static SettingsManager Build(GameObject canvas, MenuOverlayContainer overlay, AreYouSure areYouSure)
        {
            GameObject go = Prefab("SettingsModule");
            // Added before the tab buttons, since each of them needs it; its tabButtons and
            // entryAnims are set only once all three exist.
            SettingsTabs tabs = Add<SettingsTabs>(go);
            GameObject bar = Obj("Tabs", go);
            SettingsTabButton[] buttons =
            {
                Tab("Sound", bar, go, tabs, Sound), Tab("Visuals", bar, go, tabs, Visuals), Tab("Gameplay", bar, go, tabs, Gameplay)
            };
            Set(tabs, "tabButtons", buttons, "entryAnims", Common.Group(bar, Common.Fade(bar, 0f, 1f, 0.3f)));
            // The quit button reaches the overlay through a MenuOverlayContainerPrefabReference
            // asset, not the direct prefab_MenuOverlay field the other buttons take.
            Add<ExitGameButton>(Button("Button_Quit", go, L("UI/quit")), "areYouSureTitle", "UI/quit", "subtitleText", "UI/quitSubtitle", "prefab_AreYouSure", areYouSure,
                "prefabReference_MenuOverlay", Asset<MenuOverlayContainerPrefabReference>("MenuOverlayReference", "prefab_MenuOverlay", overlay));
            // Made after the tabs and the quit button, so the module is set up over children that
            // already exist.
            SettingsMenuModule module = Titles_Menus.Module<SettingsMenuModule>(go, true, "settingsTabs", tabs);
            // The manager goes on its own object under the canvas, not on the module; Titles_Menus
            // hands it to the settings button.
            return Add<SettingsManager>("SettingsManager", canvas, "settingsTitle", "UI/settings", "prefab_MenuOverlay", overlay, "prefab_SettingsModule", module);
        }

        /// <summary>The fonts of every locale: the default one, and a simplified one with its own line spacing.</summary>
        public static FontMapData FontMap()
        {
            // Makes new assets on each call. setLineSpacing and the spacing of 20 are given only
            // for the simplified font; the default font gets no display data here.
            FontWithSimplified fonts = new FontWithSimplified { font_Default = Asset<TMP_FontAsset>("Font_Default"), font_Simplified = Asset<TMP_FontAsset>("Font_Simplified"),
                simplifiedDisplayData = new FontDisplayData { setLineSpacing = true, lineSpacing = 20f } };
            return Asset<FontMapData>("FontMap", "defaultFonts", fonts);
        }

        /// <summary>A tab header and its page; the page's own CanvasGroupManager is switched by the tab, not by the active canvas.</summary>
        static SettingsTabButton Tab(string name, GameObject bar, GameObject module, SettingsTabs tabs, Action<GameObject> fill)
        {
            // The page is a child of the module, while its header goes in the tab bar.
            GameObject page = Obj("Page_" + name, module);
            CanvasGroupManager manager = Add<CanvasGroupManager>(page, "canvasGroup", Add<CanvasGroup>(page), "updateWithActiveCanvas", false);
            // The page is filled after its CanvasGroup exists and before its header is made.
            fill(page);
            // The label key comes from the tab name in lower case, so "Visuals" gives
            // "UI/visuals".
            GameObject header = Button("Tab_" + name, bar, L("UI/" + name.ToLowerInvariant()));
            GameObject highlight = Obj("Highlight", header);
            return Add<SettingsTabButton>(header, "highlight", highlight, "tab", page, "canvasGroupManager", manager, "settingsTabs", tabs,
                "entryAnims", Common.Group(page, Common.Fade(page, 0f, 1f, 0.3f)), "scaleBounceAnim", Common.Fade(highlight, 0.5f, 1f, 0.2f));
        }

        static void Sound(GameObject page)
        {
            Add<SettingsMenuSound>(page, "slider_MusicVolume", Slider("Slider_Music", page), "slider_SfxVolume", Slider("Slider_Sfx", page));
        }

        static void Visuals(GameObject page)
        {
            // Three option keys give three option displays, in the order low, medium, high.
            Add<SettingsMenuVisuals>(page, "qualitySetting", Multi("Toggle_Quality", page, "UI/low", "UI/medium", "UI/high"), "simplifiedFonts", Toggle("Toggle_SimplifiedFonts", page),
                "arachnophobia", Toggle("Toggle_Spider", page), "windowedMode", Toggle("Toggle_Windowed", page));
        }

        static void Gameplay(GameObject page)
        {
            // The zoom setting has two options: hold or toggle.
            Add<SettingsMenuGameplay>(page, "autoLabelling", Toggle("Toggle_AutoLabelling", page), "zoomSetting", Multi("Toggle_Zoom", page, "UI/zoomHold", "UI/zoomToggle"),
                "controllerSensitivity", Slider("Slider_Sensitivity", page), "cursorAcceleration", Slider("Slider_Acceleration", page));
        }

        /// <summary>A 0-100 slider, 200 pixels wide: pressed or dragged, it takes its value from where the pointer is along it.</summary>
        static SliderSettingHandler Slider(string name, GameObject page)
        {
            GameObject go = Obj(name, page);
            ((RectTransform)go.transform).sizeDelta = new Vector2(200f, 20f);
            // m_MaxValue and m_WholeNumbers are Slider's serialized fields, so the slider steps by
            // whole numbers up to 100 from Slider's default minimum.
            return Add<SliderSettingHandler>(go, "slider", Add<Slider>(go, "m_MaxValue", 100f, "m_WholeNumbers", true), "text_Display", Text("Text_Value", go));
        }

        static ToggleSettingHandler Toggle(string name, GameObject page)
        {
            GameObject go = Obj(name, page);
            // The on and off texts are the localization keys "UI/on" and "UI/off".
            return Add<ToggleSettingHandler>(go, "toggle", Add<Toggle>(go), "text_Display", Text("Text_Value", go), "string_On", "UI/on", "string_Off", "UI/off",
                "bounceAnim", Common.Fade(go, 0.5f, 1f, 0.2f));
        }

        /// <summary>A button that steps through its options, a filled circle per option.</summary>
        static MultiToggleSettingHandler Multi(string name, GameObject page, params string[] options)
        {
            GameObject go = Obj(name, page);
            Add<Image>(go);
            Add<Button>(go);
            // Both arrays match the option count; no options gives empty arrays and no option
            // objects.
            MultiToggleDisplay[] displays = new MultiToggleDisplay[options.Length];
            InputDependentString[] strings = new InputDependentString[options.Length];
            for (int i = 0; i < options.Length; i++)
            {
                // Option objects are numbered from 1: Option1, Option2, and so on.
                GameObject display = Obj("Option" + (i + 1), go);
                displays[i] = Add<MultiToggleDisplay>(display, "filledCircle", Obj("Filled", display));
                strings[i] = new InputDependentString();
                Defaults(strings[i], 0);
                // Set after Defaults, so the option's key is what mainString keeps.
                Set(strings[i], "mainString", options[i]);
            }
            return Add<MultiToggleSettingHandler>(go, "text_Subtitle", Text("Text_Option", go), "displays", displays, "options", strings,
                "bounceAnim", Common.Fade(go, 0.5f, 1f, 0.2f));
        }
    }
}
