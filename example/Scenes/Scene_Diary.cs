/*
 * Builds the diary scene: a canvas with a screen transition and a Continue button, and a Diary
 * component given the diary entries data, its text field, that button and the transition.
 */
using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The ending's diary page, then Continue to the summary.</summary>
    public static class Scene_Diary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Diary");
            ScreenTransition transition = Common.Transition(canvas);
            AnimationGroup anims;
            DynamicUIButton cont = Common.Continue(canvas, out anims);
            Add<Diary>(canvas, "diaryEntries", GameData.Get<DiaryEntries>("DiaryEntries"), "text_Diary", Text("Text_Diary", canvas),
                "button_Continue", cont, "screenTransition", transition);
        }
    }
}
