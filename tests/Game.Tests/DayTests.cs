/*
 * Drives single scenes and features of the game frame by frame and checks what is on screen, in
 * the save and in the stats. Each test starts from an empty PlayerData loaded in the constructor;
 * StartIn then starts GameHost and loads a scene through LoadingScreen, and the test clicks
 * through EventSystem, presses simulated devices and advances time with Engine.Run or Engine.Step.
 * On finds only active objects by name, so Click and the RunUntil conditions judge what the player
 * can see, and RunUntil polls a condition between tenths of a second up to a limit. Sections cover
 * the dice game after a game over, ending the day, endings, autosaves, achievements, weather and
 * sound, and input schemes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class DayTests : GameTest
{
    public DayTests()
    {
        // xUnit builds a new instance for each test, so every test starts from a fresh save.
        PlayerData.Load(new PlayerData());
    }

    /// <summary>Starts the game and goes straight to a scene, as loading a save in it would.</summary>
    static void StartIn(string scene)
    {
        // The game is started on the data folder before the scene loads; one second of frames lets
        // the load finish before the active scene is checked.
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        LoadingScreen.LoadScene(scene);
        Engine.Run(1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    /// <summary>Opens the shop after the day's visit, with Wren helped: the day can end.</summary>
    static void StartInShopAfterTheVisit()
    {
        // The visit index is set before the start so the shop opens on it; the trigger is set
        // after GameHost.Start, which reads the data folder that GameData.Get draws on.
        PlayerData.currentSave.currentVisitIndex = 0;
        StartIn("Scene_Main");
        PlayerData.currentSave.SetNamedTrigger(GameData.Get<NamedTrigger>("Trigger_HelpedWren"));
    }

    static GameObject On(string name)
    {
        // Returns the first object with that name that is active in the hierarchy, or null when
        // there is none.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
        return null;
    }

    static void Click(string name)
    {
        GameObject go = On(name);
        // Failing here names the missing object instead of leaving a null reference to the click.
        Assert.True(go != null, name + " is not on screen");
        EventSystem.Click(go);
    }

    /// <summary>The player's mouse (not the software cursor's virtual one).</summary>
    static Mouse RealMouse
    {
        get
        {
            // The first mouse not named VirtualMouse is taken; with none the getter gives null,
            // and a caller reading position would throw.
            foreach (InputDevice d in InputSystem.devices)
                if (d is Mouse m && d.name != "VirtualMouse") return m;
            return null;
        }
    }

    /// <summary>Runs frames until the condition holds (at most the given seconds).</summary>
    static bool RunUntil(Func<bool> done, float seconds)
    {
        // Checks before each tenth-of-a-second step, about seconds × 10 steps in all, then once
        // more after the last step, so a condition met on the final frame still counts.
        for (float t = 0f; t < seconds; t += 0.1f)
        {
            if (done()) return true;
            Engine.Run(0.1f);
        }
        return done();
    }

    // ---------------------------------------------------------------- Dread and game over

    /// <summary>Rolls until the roll settles; true when the dice game is lost.</summary>
    static bool RollOnce()
    {
        // A roll counts as settled when any one of the roll, reset or continue buttons is on
        // screen; only the reset button means the game was lost.
        Click("RollButton");
        Assert.True(RunUntil(() => On("RollButton") != null || On("ResetButton") != null || On("ContinueButton") != null, 60f), "the dice never settled");
        return On("ResetButton") != null;
    }

    [Fact]
    public void DiceGameLostByRollingOnlyRaisesTheDifficultyAndCanBeReset()
    {
        // A fixed seed makes the dice fall the same on each run, so the loop ends the same way
        // every time.
        UnityEngine.Random.InitState(7);
        int rolls = 0;
        do
        {
            // Gives up after 200 rolls.
            Assert.True(rolls++ < 200, "never lost");
            if (rolls == 1 || On("ContinueButton") != null) // five of a kind wins at once: play a new game
            {
                PlayerData.currentSave.miniGameDifficultyModifier = 1;
                StartIn("Scene_GameOver");
            }
        }
        while (!RollOnce());
        // Losing raised the difficulty from 1 to 2.
        Assert.Equal(2, PlayerData.currentSave.miniGameDifficultyModifier);

        // Reset brings the roll button back and takes the reset button away.
        Click("ResetButton");
        Engine.Run(1f);
        Assert.NotNull(On("RollButton"));
        Assert.Null(On("ResetButton"));
    }

    /// <summary>The player claims every seal target the dice reach and banks them.</summary>
    static void ClaimAndBank()
    {
        // The first Button under each target, found even when inactive, is its claim button; it is
        // clicked only when on screen and the target is not yet selected.
        foreach (SealTarget target in UnityEngine.Object.FindObjectsOfType<SealTarget>())
        {
            GameObject claim = target.GetComponentsInChildren<Button>(true)[0].gameObject;
            if (claim.activeInHierarchy && !target.isSelected) EventSystem.Click(claim);
        }
        // The bank button may be missing when nothing could be claimed, so it is clicked only when
        // shown.
        if (On("BankButton") != null) Click("BankButton");
    }

    [Fact]
    public void DiceGameWonByClaimingTheSealRestoresTheShop()
    {
        // Seed, difficulty, full dread and current scene are set before the start, so the save
        // matches a player already in the game-over scene.
        UnityEngine.Random.InitState(7);
        PlayerData.currentSave.miniGameDifficultyModifier = 1;
        PlayerData.currentSave.currentDread = 40f;
        PlayerData.currentSave.currentScene = "Scene_GameOver";
        StartIn("Scene_GameOver");
        int modifier = 1;
        // Runs until the save's scene turns to Scene_Main, which is how a won game shows, giving
        // up after 500 rolls.
        for (int rolls = 0; PlayerData.currentSave.currentScene != "Scene_Main"; rolls++)
        {
            Assert.True(rolls < 500, "never won");
            if (RollOnce())
            {
                Click("ResetButton");
                Engine.Run(1f);
                // After each loss and reset the modifier as it stands is kept, so the final check
                // compares with the last one in play.
                modifier = PlayerData.currentSave.miniGameDifficultyModifier;
                continue;
            }
            ClaimAndBank();
            Engine.Run(0.5f);
        }
        Assert.Equal(0f, PlayerData.currentSave.currentDread);
        // A win lowers the modifier by one with a floor of 0: no loss leaves 1 and expects 0, one
        // loss leaves 2 and expects 1.
        Assert.Equal(Math.Max(0, modifier - 1), PlayerData.currentSave.miniGameDifficultyModifier);
        // The slot's autosave already holds Scene_Main before Continue is clicked.
        Assert.Equal("Scene_Main", PlayerData.GetSlotAutosave(PlayerData.currentSave.slotID).currentScene);

        Assert.True(RunUntil(() => On("ContinueButton") != null, 10f));
        Click("ContinueButton");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_Main", 5f));
    }

    /// <summary>The customer waits for her plant: the player looks up at the counter and gives her one.</summary>
    static void GiveCustomer(string item)
    {
        // Goes straight to GameHost.Command, so the command output is not collected or checked.
        GameHost.Command("drag ItemWrapper_" + item + " ItemSlot");
        GameHost.Command("click Button_UseItem");
    }

    [Fact]
    public void WrongItemsPastTheDreadMeterEndInGameOverCountingTheSavedDread()
    {
        // Dread starts at 30; the first wrong item raises it to 38 and the shop stays open.
        PlayerData.currentSave.currentDread = 30f;
        StartIn("Scene_Main");
        GameHost.Command("wait 10");
        GameHost.Command("click Nav_Up");
        GiveCustomer("Mandrake");
        Engine.Run(2f);
        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
        Assert.Equal(38f, PlayerData.currentSave.currentDread);

        // A second wrong item, with dread at 38, ends in the game-over scene, and the slot's
        // autosave records it.
        GiveCustomer("Mandrake");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_GameOver", 5f));
        Assert.Equal(1, PlayerData.currentSave.totalGameOvers);
        Assert.Equal("Scene_GameOver", PlayerData.GetSlotAutosave(PlayerData.currentSave.slotID).currentScene);
    }

    // ---------------------------------------------------------------- End the day

    /// <summary>The player moves the mouse onto the start of the path and traces it round once and a bit.</summary>
    static void TraceClue(PathCreation.VertexPath path)
    {
        // The mouse is placed on the path's start and held one frame before any move.
        Camera cam = Camera.main;
        Vector2 at = cam.WorldToScreenPoint(path.GetPointAtDistance(0f));
        RealMouse.position.Set(at);
        Engine.Step(1f / 60f);
        // Moves 0.2 world units per frame up to 1.2 times the path's length, setting delta to each
        // frame's screen movement: a path 10 long takes about 59 frames.
        for (float d = 0.2f; d < path.length * 1.2f; d += 0.2f)
        {
            Vector2 next = cam.WorldToScreenPoint(path.GetPointAtDistance(d));
            RealMouse.position.Set(next);
            RealMouse.delta.Set(next - at);
            at = next;
            Engine.Step(1f / 60f);
        }
        // Delta is cleared so the last movement is not read again on later frames.
        RealMouse.delta.Set(Vector2.zero);
    }

    [Fact]
    public void EndingTheDayTracesTheClueAndStartsTheNextDayInTheShop()
    {
        StartInShopAfterTheVisit();
        Click("EndDayButton");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_EndOfDay", 5f));
        // The end-of-day text shows the one-based day and its weekday.
        Assert.Equal("Day 1\nThursday", On("Text_Day").GetComponent<TMPro.TMP_Text>().text);
        Assert.True(RunUntil(() => On("Button_Continue") != null, 6f));
        Click("Button_Continue");
        Engine.Run(3f);
        // The first day's clue path is traced, as the test started on day index 0.
        TraceClue(GameData.Get<DaysData>("DaysData").days[0].clueAtEndOfDay.prefab_Path.path);
        Assert.True(RunUntil(() => On("Button_Continue") != null, 12f), "the card never turned");

        Click("Button_Continue");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_Main", 5f));
        PlayerData save = PlayerData.currentSave;
        Assert.Equal(1, save.currentDayIndex);
        Assert.False(save.dayHasEnded);
        Assert.True(save.ItemIsOwned(GameData.Get<ItemData>("ClueCard_Moon")));
        // Exactly one day save is in the slot, and it is on day index 1 in the shop.
        PlayerData daySave = Assert.Single(PlayerData.GetSlotDays(save.slotID));
        Assert.Equal(1, daySave.currentDayIndex);
        Assert.Equal("Scene_Main", daySave.currentScene);
    }

    [Fact]
    public void DayCannotEndBeforeItsTriggersAreSet()
    {
        // Without the helped trigger the end-day button leaves the shop open and shows the
        // message.
        PlayerData.currentSave.currentVisitIndex = 0;
        StartIn("Scene_Main");
        Click("EndDayButton");
        Engine.Run(2f);
        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
        Assert.Contains("Someone is still expected today.", Texts());

        PlayerData.currentSave.SetNamedTrigger(GameData.Get<NamedTrigger>("Trigger_HelpedWren"));
        Click("EndDayButton");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_EndOfDay", 5f));
    }

    /// <summary>
    /// Joins every found text with line breaks, so Assert.Contains on the result searches for a
    /// substring across all of them.
    /// </summary>
    static string Texts()
    {
        string all = "";
        foreach (TMPro.TMP_Text t in UnityEngine.Object.FindObjectsOfType<TMPro.TMP_Text>()) all += t.text + "\n";
        return all;
    }

    // ---------------------------------------------------------------- Endings

    [Fact]
    public void EndDayWithAnEndingTriggerPlaysTheEndingThenTheDiary()
    {
        StartInShopAfterTheVisit();
        // With the casket trigger set and the casket owned, ending the day plays the ending
        // instead of the end-of-day scene.
        PlayerData.currentSave.SetNamedTrigger(GameData.Get<NamedTrigger>("CasketOpened"));
        PlayerData.currentSave.AddItem("NaleanCasket");
        Click("EndDayButton");
        Engine.Run(1f);
        Assert.Equal("The Open Casket", On("Text_Title").GetComponent<TMPro.TMP_Text>().text);
        Assert.True(PlayerData.currentSave.dayHasEnded);
        Assert.True(RunUntil(() => On("ClickToContinue") != null, 8f));
        Assert.Contains("Whatever slept in the casket sleeps in the shop now.", Texts());

        // The press is held for one frame so the click is seen before the release.
        RealMouse.leftButton.Press();
        Engine.Step(1f / 60f);
        RealMouse.leftButton.Release();
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_Diary", 5f));
    }

    [Fact]
    public void DiaryLeadsToTheSummaryAndCreditsThenToTheShopOnTheNextDay()
    {
        // The ended day and the owned casket are set before the diary loads, as an ending would
        // leave them.
        PlayerData.currentSave.dayHasEnded = true;
        PlayerData.currentSave.AddItem("NaleanCasket");
        StartIn("Scene_Diary");
        Assert.Contains("I kept the shop, and the shop kept me.", Texts());
        Assert.True(RunUntil(() => On("Button_Continue") != null, 6f));
        Click("Button_Continue");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_EndGameSummary", 5f));
        Assert.Equal("II", On("Text_Numeral").GetComponent<TMPro.TMP_Text>().text);
        // After the diary the save has moved on to day index 1 and no longer holds the casket.
        Assert.Equal(1, PlayerData.currentSave.currentDayIndex);
        Assert.False(PlayerData.currentSave.ItemIsOwned("NaleanCasket"));

        Assert.True(RunUntil(() => On("Button_Continue") != null, 6f));
        Click("Button_Continue");
        // The credits and their continue button come up together before the last click.
        Assert.True(RunUntil(() => On("CreditsList") != null && On("Button_Continue") != null, 8f));
        Click("Button_Continue");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_Main", 5f));
    }

    [Fact]
    public void HeartOfTheShopEndingGoesBackToTheTitleAndIsNotSeenAgain()
    {
        // The game is started first so GameData holds the trigger before it is set.
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        NamedTrigger heart = GameData.Get<NamedTrigger>("HeartOfTheShop");
        PlayerData.currentSave.SetNamedTrigger(heart);
        LoadingScreen.LoadScene("Scene_EndGameSummary");
        Engine.Run(1f);
        // Loading the summary clears the trigger, so the ending is not played again, and leaves
        // the day index at 0.
        Assert.False(heart.IsSet());
        Assert.Equal(0, PlayerData.currentSave.currentDayIndex);
        // Two continue clicks, one per screen, lead back to the title.
        for (int i = 0; i < 2; i++)
        {
            Assert.True(RunUntil(() => On("Button_Continue") != null, 8f));
            Click("Button_Continue");
        }
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_TitleMenu", 5f));
    }

    // ---------------------------------------------------------------- Save and autosave

    [Fact]
    public void AutosaveOfTheEndOfDayIsListedAndLoadsBackIntoThatScene()
    {
        StartInShopAfterTheVisit();
        Click("EndDayButton");
        Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Scene_EndOfDay", 5f));

        // The current save is dropped and the game started again, so the slot list comes from what
        // the autosave stored.
        PlayerData.Load(null);
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        PlayerData slot = PlayerData.GetSaveSlots()[0];
        // One save is in the slot and it records the ended day.
        Assert.Equal(1, slot.numberOfSaves);
        Assert.True(slot.dayHasEnded);
        PlayerData.Load(slot);
        // The scene is taken from the loaded save, so the assertion checks where the autosave put
        // the player.
        LoadingScreen.LoadScene(PlayerData.currentSave.currentScene);
        Engine.Run(1f);
        Assert.Equal("Scene_EndOfDay", SceneManager.GetActiveScene().name);
        Assert.Contains("Day 1", Texts());
    }

    // ---------------------------------------------------------------- Achievements and stats

    [Fact]
    public void AchievementsAndStatsReachGalaxyOnceSignedIn()
    {
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        LoadingScreen.LoadScene("Scene_Diary");
        Engine.Run(1f);
        // Reaching the diary unlocks these two achievements.
        Assert.True(Unlocked("thisIsTheEnd"));
        Assert.True(Unlocked("masterThaumaturge"));

        // A scene holding a second handler of each kind: the copies go and the first ones keep counting.
        new GameObject("AchievementHandler").AddComponent<AchievementHandler>();
        new GameObject("SteamAchievements").AddComponent<SteamAchievements>();
        // A tenth of a second lets the new objects start before the stat is counted.
        Engine.Run(0.1f);
        // Thirty cat pets must give exactly 30 in the stats, which shows the copies were not
        // counting too, and unlock felinePriorities.
        for (int i = 0; i < 30; i++) AchievementHandler.IncrementStat(AchievementHandler.statName_CatPets);
        Assert.Equal(30, Galaxy.Api.GalaxyInstance.Stats().GetStatInt("catPets"));
        Assert.True(Unlocked("felinePriorities"));
        // Ten identified plants unlock Apprentice but not the next rank.
        SteamAchievements.UpdateStat("plantsIdentified", 10);
        Assert.True(Unlocked("Apprentice"));
        Assert.False(Unlocked("ExperiencedHorticulturist"));
    }

    static bool Unlocked(string id)
    {
        bool unlocked = false;
        uint time = 0;
        // GetAchievement fills unlocked and time through ref; only unlocked is used.
        Galaxy.Api.GalaxyInstance.Stats().GetAchievement(id, ref unlocked, ref time);
        return unlocked;
    }

    // ---------------------------------------------------------------- Weather and sound

    static List<AudioSource> Playing()
    {
        // Keeps only the SoundManager's sources that are playing a clip, so silent or empty
        // sources are not counted.
        return new List<AudioSource>(SoundManager.Instance.GetComponents<AudioSource>()).FindAll(a => a.isPlaying && a.clip != null);
    }

    [Fact]
    public void RainyDayRainsOutsideWithItsAmbienceAndMusicFadesWhenTheDayEnds()
    {
        StartInShopAfterTheVisit();
        // Day index 0 is rainy: the light-rain material outside, rain and no sunbeams, and the
        // rain ambience looping with a main theme.
        Assert.Equal("LightRain", On("Outside").GetComponent<RawImage>().material.name);
        Assert.NotNull(On("Rain"));
        Assert.Null(On("Sunbeams"));
        Assert.Contains(Playing(), a => a.clip.name == "ambience_LightRain" && a.loop);
        Assert.Contains(Playing(), a => a.clip.name.StartsWith("mainTheme"));

        Click("EndDayButton");
        // Two and a half seconds after ending the day, the theme and the rain ambience have
        // stopped.
        Engine.Run(2.5f);
        Assert.DoesNotContain(Playing(), a => a.clip.name.StartsWith("mainTheme") || a.clip.name == "ambience_LightRain");
    }

    [Fact]
    public void MainThemesTakeTurnsEachTimeTheShopOpens()
    {
        List<string> themes = new List<string>();
        StartIn("Scene_Main");
        for (int i = 0; i < 3; i++)
        {
            // Find gives null when no main theme plays, so a missing theme fails here.
            themes.Add(Playing().Find(a => a.clip.name.StartsWith("mainTheme")).clip.name);
            Engine.Run(3f);
            // Each loop reloads the shop after three seconds; the first and second themes differ
            // and the third is the first again.
            LoadingScreen.LoadScene("Scene_Main");
            Engine.Run(1f);
        }
        Assert.NotEqual(themes[0], themes[1]);
        Assert.Equal(themes[0], themes[2]);
    }

    [Fact]
    public void ClearDayShowsNoRain()
    {
        // After one NewDay the shop shows sunbeams, no rain and no ambience.
        PlayerData.currentSave.NewDay();
        StartIn("Scene_Main");
        Assert.Null(On("Rain"));
        Assert.NotNull(On("Sunbeams"));
        Assert.DoesNotContain(Playing(), a => a.clip.name.StartsWith("ambience_"));
    }

    // ---------------------------------------------------------------- Input schemes

    [Fact]
    public void GamepadSwapsTheCursorAndButtonPromptsAndItsButtonContinues()
    {
        StartIn("Scene_EndOfDay");
        Assert.True(RunUntil(() => On("Button_Continue") != null, 6f));
        // At the start the mouse scheme shows the system cursor and no software cursor.
        Assert.True(Cursor.visible);
        Assert.Null(On("SoftwareCursor"));

        Gamepad pad = InputSystem.AddDevice<Gamepad>();
        // Press and release each get a frame, so the press switches the scheme to gamepad and
        // hides the system cursor.
        pad.buttonSouth.Press();
        Engine.Step(1f / 60f);
        pad.buttonSouth.Release();
        Engine.Step(1f / 60f);
        // The gamepad scheme brings in the software cursor and swaps the continue button for its
        // gamepad form.
        Assert.Equal(ControlScheme.gamepadScheme, InputManager.currentControlScheme);
        Assert.False(Cursor.visible);
        Assert.NotNull(On("SoftwareCursor"));
        Assert.Null(On("Button_Continue"));
        Assert.NotNull(On("Button_Continue_Gamepad"));

        // The east button works as continue, and the gamepad prompt is gone a second later.
        pad.buttonEast.Press();
        Engine.Step(1f / 60f);
        pad.buttonEast.Release();
        Engine.Run(1f);
        Assert.Null(On("Button_Continue_Gamepad"));

        // Moving the real mouse switches back to the mouse scheme.
        RealMouse.position.Set(new Vector2(100f, 100f));
        Engine.Step(1f / 60f);
        Assert.Equal(ControlScheme.mouseScheme, InputManager.currentControlScheme);
        Assert.True(Cursor.visible);
        // The pad is removed so it does not stay registered with the input system after this test.
        InputSystem.RemoveDevice(pad);
    }

    [Fact]
    public void MouseOverAButtonSelectsItAndLightsItUp()
    {
        StartIn("Scene_GameOver");
        GameObject roll = On("RollButton");
        // Pointer entry alone selects the roll button and, half a second later, its text is white.
        EventSystem.PointerEnter(roll);
        Engine.Run(0.5f);
        Assert.Same(roll, EventSystem.current.currentSelectedGameObject);
        Assert.Equal(Color.white, roll.GetComponentInChildren<TMPro.TMP_Text>().color);
    }
}
