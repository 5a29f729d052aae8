using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "Main".</summary>
    public static class Main
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Main");
        }
    }
}
