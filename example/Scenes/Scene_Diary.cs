using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "Scene_Diary".</summary>
    public static class Scene_Diary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Scene_Diary");
        }
    }
}
