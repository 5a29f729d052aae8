using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "Scene_EndOfDay".</summary>
    public static class Scene_EndOfDay
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Scene_EndOfDay");
        }
    }
}
