using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The older generation's achievements object, kept through every scene beside the newer AchievementHandler.</summary>
    public static class Scene_Loading_Days
    {
        public static void Build()
        {
            Add<SteamAchievements>("SteamAchievements", null);
        }
    }
}
