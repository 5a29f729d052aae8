/*
 * Builds the end-of-game summary scene. A SummaryTag in the summary group reads the diary entries
 * into its numeral, title and summary texts. SummariesHandler then receives every
 * CharacterSummaryData, a card prefab from CharacterCard, the Left and Right containers, the
 * credits object, the Continue button and the transition. It holds both the summary and the
 * credits objects.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The end-of-game summary: the ending's heading and a card per character, then the scrolling credits and the choice to go on.</summary>
    public static class Scene_EndGameSummary
    {
        public static void Build()
        {
            GameObject canvas = Common.Canvas("EndGameSummary");
            ScreenTransition transition = Common.Transition(canvas);
            GameObject summary = Obj("Summary", canvas);
            Add<SummaryTag>(summary, "diaryEntries", GameData.Get<DiaryEntries>("DiaryEntries"), "text_Numeral", Text("Text_Numeral", summary),
                "text_Title", Text("Text_Title", summary), "text_Summary", Text("Text_Summary", summary));
            GameObject credits = Titles_Credits.EndOfGame(canvas).gameObject;
            AnimationGroup anims;
            DynamicUIButton cont = Common.Continue(canvas, out anims);
            Add<SummariesHandler>(canvas, "naleanCasket", GameData.Get<ItemData>("NaleanCasket"), "button_Continue", cont, "screenTransition", transition,
                "summaryData", GameData.All<CharacterSummaryData>().ToArray(), "prefab_CharacterSummary", CharacterCard(),
                "container_Left", Obj("Left", summary).transform, "container_Right", Obj("Right", summary).transform,
                "trigger_HeartOfTheShop", GameData.Get<NamedTrigger>("HeartOfTheShop"), "summaryStuff", summary, "creditsStuff", credits);
        }

        /// <summary>A character's card: the character posed, name, status with its icon, and what became of them.</summary>
        static EndGameSummaryCharacter CharacterCard()
        {
            GameObject go = Prefab("CharacterSummary");
            // Field names and their values alternate in one array handed to Add; the posed
            // character comes from Scene_Main_Visits.Characters under a Character child.
            object[] fields = { "image_Status", Add<Image>("Image_Status", go), "character", Scene_Main_Visits.Characters(Obj("Character", go)),
                "text_CharacterName", Text("Text_CharacterName", go), "text_CharacterStatus", Text("Text_CharacterStatus", go),
                "text_CharacterSummary", Text("Text_CharacterSummary", go) };
            EndGameSummaryCharacter card = Add<EndGameSummaryCharacter>(go, fields);
            // Each status fills one sprite field by joining names. For "Insane", the field
            // sprite_Status_Insane gets the sprite Status_Insane.
            foreach (string status in new[] { "Alive", "Deceased", "Insane", "Rescued", "Missing", "Cursed" })
                Set(card, "sprite_Status_" + status, Older.Sprite("Status_" + status));
            return card;
        }
    }
}
