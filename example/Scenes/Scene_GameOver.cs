using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "Scene_GameOver".</summary>
    public static class Scene_GameOver
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Scene_GameOver");
        }
    }
}
