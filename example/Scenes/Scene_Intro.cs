/*
 * Builds the intro scene. Three IntroSegments each get a sketch image, two text fields and a fade
 * group. IntroHandler receives the segments, the transition, the Continue button with its anims
 * and a darkness fade group.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The intro: three segments of a sketch and two texts, stepped through with Continue.</summary>
    public static class Scene_Intro
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("Intro");
            ScreenTransition transition = Common.Transition(canvas);
            IntroSegment[] segments = new IntroSegment[3];
            for (int i = 0; i < segments.Length; i++)
            {
                GameObject go = Obj("IntroSegment" + (i + 1), canvas);
                AnimationGroup anims = Common.Group(go, Common.Fade(go, 0f, 1f));
                // Text keys come from the segment number: i = 0 gives Intro/segment1a and
                // Intro/segment1b. One group serves as both the entry and the exit animation.
                segments[i] = Add<IntroSegment>(go, "image_Sketch", Add<Image>("Sketch", go),
                    "segment1", "Intro/segment" + (i + 1) + "a", "segment2", "Intro/segment" + (i + 1) + "b",
                    "text_Segment1", Text("Text_Segment1", go), "text_Segment2", Text("Text_Segment2", go), "entryAnims", anims, "exitAnims", anims);
            }
            AnimationGroup continueAnims;
            DynamicUIButton cont = Common.Continue(canvas, out continueAnims);
            GameObject darkness = Obj("Darkness", canvas);
            Add<IntroHandler>(canvas, "transition", transition, "introSegments", segments, "button_Continue", cont,
                "continueButtonAnims", continueAnims, "darknessAnims", Common.Group(darkness, Common.Fade(darkness, 0f, 1f)));
        }
    }
}
