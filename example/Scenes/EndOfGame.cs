/*
 * Builds the older end-of-game screen from game data. The canvas is held inactive while the
 * EndOfGame component gets its credits, fade, ending texts, plant container, one character slot
 * and continue button, and it is woken only once every field is set.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>Older end of game: the ending's title, text and plant, the characters' fates, then the credits. Built inactive and woken at the end.</summary>
    public static class EndOfGame
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("EndOfGame");
            // Kept inactive so nothing under it wakes before its fields are filled.
            canvas.SetActive(false);
            Older.Phrases(canvas);
            Older.PlantModels();
            GameObject screen = Obj("EndScreen", canvas);
            GameObject credits = Obj("Credits", canvas);
            Text("Text_Credits", credits, "Credits");
            GameObject fade = Obj("Fade", canvas, false);
            CharacterData[] characters = { GameData.Get<CharacterData>("Wren") };
            // global:: is needed because this static class has the same name as the component.
            // Both character arrays hold one entry, so Wren pairs with slot 0.
            global::EndOfGame end = Add<global::EndOfGame>(screen, "credits", credits, "fadeAnim", Older.Fade(fade, 1f),
                "allEndings", GameData.Get<AllEndingSnippetData>("AllEndings"), "text_EndingTitle", Text("Text_EndingTitle", screen),
                "plantContainer", Obj("Plants", screen).transform, "text_Ending", Text("Text_Ending", screen), "text_EndingName", Text("Text_EndingName", screen),
                "charactersToDisplay", characters, "characters", new[] { Character(screen, 0) }, "playerInput", Object.FindObjectOfType<PlayerInput>());
            // Writes into the btnContinue object that Add's defaults created, rather than
            // replacing it.
            Set(end.btnContinue, "button_Standalone", Older.Button("Button_Continue", screen, L("UI/continue")));
            canvas.SetActive(true);
        }

        static CharacterEnd Character(GameObject screen, int index)
        {
            GameObject go = Obj("Character_" + index, screen);
            return Add<CharacterEnd>(go, "text_Name", Text("Text_Name", go), "skeletonGraphic", Older.Skeleton(Obj("Skeleton", go)), "entryAnim", Older.Fade(go, 0.5f));
        }
    }
}
