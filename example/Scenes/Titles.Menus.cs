/*
 * Wires the title menu's overlays. Build makes one MenuOverlayContainer and one AreYouSure module
 * and hands them to the start, settings and credits buttons, so all of them show their modules in
 * the same overlay. Module gives each module the same fade-in group on top of the caller's own
 * name and value pairs. The older title panel is added to the same canvas last.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The title menu's overlays: load game, settings, credits, and the older title panel.</summary>
    public static class Titles_Menus
    {
        public static void Build(GameObject canvas)
        {
            MenuOverlayContainer overlay = Overlay();
            AreYouSure areYouSure = AreYouSure();
            // Must run after Titles.Build has added the StartGameButton to the canvas, since it is
            // found here among the canvas children.
            Set(canvas.GetComponentInChildren<StartGameButton>(), "prefab_MenuOverlay", overlay, "prefab_LoadGame", Titles_LoadGame.Module(overlay, areYouSure));
            Add<SettingsToggleButton>(Button("Button_Settings", canvas, L("UI/settings")), "settingsManager", Titles_Settings.Build(canvas, overlay, areYouSure));
            Add<CreditsButton>(Button("Button_Credits", canvas, L("UI/credits")), "creditsTitle", "UI/credits", "prefab_MenuOverlay", overlay,
                "prefab_Credits", Titles_Credits.Module());
            // Only TextMeshPro texts named exactly "Title" get a FontMapper, and each match gets
            // its own FontMap from Titles_Settings.FontMap.
            foreach (TMPro.TextMeshProUGUI text in canvas.GetComponentsInChildren<TMPro.TextMeshProUGUI>())
                if (text.name == "Title") Add<FontMapper>(text.gameObject, "fontMap", Titles_Settings.FontMap());
            Titles_Older.Build(canvas);
        }

        /// <summary>The overlay prefab: a title bar with a back button over a container that takes one module.</summary>
        public static MenuOverlayContainer Overlay()
        {
            GameObject go = Prefab("MenuOverlay");
            Add<Canvas>(go);
            AnimationGroup anims = Common.Group(go, Common.Fade(go, 0f, 1f, 0.3f));
            GameObject topBar = Obj("TopBar", go);
            GameObject back = Button("Button_Back", topBar, "X");
            // The back button is both the overlay's exitButton and, below, the owner of a
            // MenuBackButton that points back at this overlay.
            MenuOverlayContainer overlay = Add<MenuOverlayContainer>(go, "canvasGroupManager", Add<CanvasGroupManager>(go, "canvasGroup", go.GetComponent<CanvasGroup>()),
                "entryAnims", anims, "container", Obj("Container", go).transform, "text_Title", Text("Text_Title", topBar), "exitButton", back, "topBar", topBar.transform);
            Add<MenuBackButton>(back, "menu", overlay);
            return overlay;
        }

        /// <summary>A module prefab with its fade in/out.</summary>
        public static T Module<T>(GameObject go, bool showExitButton, params object[] fields) where T : MenuModule
        {
            // The caller's pairs are applied first; entryAnims and showExitButton are set after
            // them, so these two win over any pair with the same name in fields.
            T module = Add<T>(go, fields);
            Set(module, "entryAnims", Common.Group(go, Common.Fade(go, 0f, 1f, 0.3f)), "showExitButton", showExitButton);
            return module;
        }

        public static AreYouSure AreYouSure()
        {
            GameObject go = Prefab("AreYouSureModule");
            // False keeps the exit button off the confirmation, which answers only by Yes or No.
            return Module<AreYouSure>(go, false, "text_Subtitle", Text("Text_Subtitle", go),
                "button_Yes", Button("Button_Yes", go, L("UI/yes")).GetComponent<Button>(), "button_No", Button("Button_No", go, L("UI/no")).GetComponent<Button>());
        }
    }
}
