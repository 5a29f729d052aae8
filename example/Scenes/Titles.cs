/*
 * Builds the title menu canvas: the title text, a screen transition, the start and wishlist
 * buttons and two language buttons, then hands the canvas to Titles_Menus.Build. That call must
 * come after the StartGameButton is added, because Titles_Menus finds it among the canvas
 * children.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The title menu ("Titles", also loaded as "Scene_TitleMenu"): new game / load, settings, credits, quit, wishlist.</summary>
    public static class Titles
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("TitleMenu");
            Text("Title", canvas, L("UI/title"));
            ScreenTransition transition = Common.Transition(canvas);
            Add<LogoSFXHandler>(canvas);
            // The start button gets the transition made on this same canvas.
            Add<StartGameButton>(Button("StartGameButton", canvas, L("UI/start")), "screenTransition", transition, "loadGameTitle", "UI/loadGame");
            Add<SteamWishlistButton>(Button("SteamWishlistButton", canvas, L("UI/wishlist")));
            Language(canvas, "Button_English", "UI/english", "en");
            Language(canvas, "Button_French", "UI/french", "fr");
            Titles_Menus.Build(canvas);
        }

        static void Language(GameObject canvas, string name, string label, string code)
        {
            GameObject button = Button(name, canvas, L(label));
            // Each button's locale is looked up by its code ("en" or "fr") among the available
            // locales when the scene is built.
            Add<ChooseLanguageButton>(button, "selected", Obj("Selected", button), "locale", LocalizationSettings.AvailableLocales.GetLocale(code));
        }
    }
}
