using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "Scene_EndGameSummary".</summary>
    public static class Scene_EndGameSummary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Scene_EndGameSummary");
        }
    }
}
