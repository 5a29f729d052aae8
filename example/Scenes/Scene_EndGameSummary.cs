using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The end-of-game summary of the characters, then the credits and the choice to go on.</summary>
    public static class Scene_EndGameSummary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("EndGameSummary");
            ScreenTransition transition = Common.Transition(canvas);
            GameObject summary = Obj("Summary", canvas);
            Add<SummaryTag>(summary, "diaryEntries", GameData.Get<DiaryEntries>("DiaryEntries"), "text_Numeral", Text("Text_Numeral", summary),
                "text_Title", Text("Text_Title", summary), "text_Summary", Text("Text_Summary", summary));
            GameObject credits = Obj("Credits", canvas, false);
            Text("Text_Credits", credits, L("Credits/design") + ": Ada Moss, Tom Reed");
            AnimationGroup anims;
            DynamicUIButton cont = Common.Continue(canvas, out anims);
            Add<SummariesHandler>(canvas, "naleanCasket", GameData.Get<ItemData>("NaleanCasket"), "button_Continue", cont, "screenTransition", transition,
                "container_Left", Obj("Left", summary).transform, "container_Right", Obj("Right", summary).transform,
                "trigger_HeartOfTheShop", GameData.Get<NamedTrigger>("HeartOfTheShop"), "summaryStuff", summary, "creditsStuff", credits);
        }
    }
}
