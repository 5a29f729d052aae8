using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The heart of the shop: it beats for a while, then the diary follows.</summary>
    public static class Scene_HeartOfTheShop
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("HeartOfTheShop");
            Add<Heart>(canvas, "screenTransition", Common.Transition(canvas));
        }
    }
}
