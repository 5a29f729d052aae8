using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The shop's menu corner: the settings overlay and its button, the way back to the title menu, and the cobweb's spider.</summary>
    public static class Scene_Main_Settings
    {
        public static void Build(GameObject canvas)
        {
            GameObject menu = Obj("Menu", canvas);
            Add<SettingsToggleButton>(Button("Button_Settings", menu, L("UI/settings")), "settingsManager", Titles_Settings.Build(menu, Titles_Menus.Overlay(), Titles_Menus.AreYouSure()));
            Add<GotoNewSceneButton>(Button("Button_TitleMenu", menu, L("UI/titleMenu")), "sceneName", SceneNames.TitleMenu,
                "screenTransition", canvas.GetComponentInChildren<ScreenTransition>(), "stopAllMusic", true);
            GameObject web = Obj("Cobweb", canvas);
            GameObject spider = Obj("Spider", web);
            Add<Image>(spider);
            Add<SpiderToggle>(web, "spider", spider);
        }
    }
}
