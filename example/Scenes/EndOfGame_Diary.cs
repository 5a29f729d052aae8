using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The scene "EndOfGame_Diary".</summary>
    public static class EndOfGame_Diary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("EndOfGame_Diary");
        }
    }
}
