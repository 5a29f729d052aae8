using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "Scene_HeartOfTheShop".</summary>
    public static class Scene_HeartOfTheShop
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Scene_HeartOfTheShop");
        }
    }
}
