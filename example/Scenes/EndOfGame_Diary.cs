using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>Older ending diary: the ending's pages written one by one, then the end of the game. Built inactive and woken at the end.</summary>
    public static class EndOfGame_Diary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("EndingDiary");
            canvas.SetActive(false);
            Older.Phrases(canvas);
            GameObject fade = Obj("Fade", canvas, false);
            Add<EndingDiary>(canvas, "fadeAnim", Older.Fade(fade, 1f), "button_Continue", Older.Button("Button_Continue", canvas, L("UI/continue")),
                "allEndings", GameData.Get<AllEndingSnippetData>("AllEndings"), "textBoxes", new[] { Page(canvas, 1), Page(canvas, 2) },
                "playerInput", Object.FindObjectOfType<PlayerInput>());
            canvas.SetActive(true);
        }

        static TextMeshProUGUI Page(GameObject canvas, int number)
        {
            TextMeshProUGUI text = Text("Text_Page" + number, canvas);
            Add<TextFadeIn>(text.gameObject);
            return text;
        }
    }
}
