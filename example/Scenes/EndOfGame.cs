using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "EndOfGame".</summary>
    public static class EndOfGame
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("EndOfGame");
        }
    }
}
