/*
 * Plays the example game end to end through text commands and checks what it leaves in the save,
 * the scene and the on-screen texts. Each test builds a PlayerData and hands it to Open, which
 * loads it, starts GameHost on the data folder, runs an optional set-up and loads a scene; Do then
 * sends commands such as click, drag, key, move and wait. Every command's output and the console
 * text of each scene load go into one log, which Dispose searches for errors after the test, so a
 * test can fail even when all its assertions pass. EndTheDay and ReloadTheDay chain whole-day
 * steps that the multi-day test repeats.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The example's data and scenes: the days, visits, maps, endings and credits played as the data file sets them.</summary>
[Collection("Engine")]
public class DataTests : GameTest
{
    /// <summary>
    /// Collects every command's output and every scene load's console text for the whole test, so
    /// Dispose can check it.
    /// </summary>
    readonly StringBuilder log = new StringBuilder();

    /// <summary>Fails the test when the game printed an error or threw while it was played.</summary>
    public override void Dispose()
    {
        // Base cleanup runs before the log check, so a failing check cannot skip it.
        base.Dispose();
        AssertNoneLogged(log.ToString(), "Error:", "Exception");
    }

    /// <summary>
    /// Runs the commands in order, appends their joined output to the log and returns only this
    /// call's output, so an assertion can look at the messages of one step alone.
    /// </summary>
    string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output += GameHost.Command(command);
        log.Append(output);
        return output;
    }

    /// <summary>Starts the game on the save (setUp may change it after the data is loaded) and opens the scene, as loading the save does.</summary>
    void Open(PlayerData save, string scene = "Scene_Main", Action setUp = null)
    {
        // The save is loaded before GameHost.Start so the game starts on it; setUp runs after
        // Start, because lambdas such as the one calling Trigger read GameData, which Start fills
        // from the data folder.
        PlayerData.Load(save);
        log.Append(GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data")));
        setUp?.Invoke();
        Load(scene);
    }

    void Load(string scene)
    {
        // LoadScene writes to the console, so Console.Out is pointed at a StringWriter for the
        // load and restored in finally even if the load throws, keeping later output on the real
        // console.
        TextWriter console = Console.Out;
        StringWriter logs = new StringWriter();
        Console.SetOut(logs);
        try { SceneManager.LoadScene(scene); }
        finally { Console.SetOut(console); }
        // StringBuilder.Append(object) adds the writer's ToString text; the one-second wait then
        // lets the new scene run its first frames.
        log.Append(logs);
        Do("wait 1");
    }

    /// <summary>
    /// The true argument lets an inactive text be found, so a label hidden at that moment is still
    /// read.
    /// </summary>
    static string Text(string name) => Find(name).GetComponentInChildren<TMP_Text>(true).text;

    static NamedTrigger Trigger(string name) => GameData.Get<NamedTrigger>(name);

    /// <summary>Ends the day, traces the clue card round its path and goes on to the next day's shop.</summary>
    void EndTheDay()
    {
        // After the wait-and-continue steps the clue card's path is on screen; its path comes from
        // the current day's clueAtEndOfDay.
        Do("click EndDayButton", "wait 3", "wait 6", "click Button_Continue", "wait 3");
        PathCreation.VertexPath path = GameData.Get<DaysData>("DaysData").GetCurrentDay().clueAtEndOfDay.prefab_Path.path;
        // Moves in steps of a 24th of the path up to 1.2 times its length, about 29 moves: for
        // length 12 the step is 0.5 and d runs 0 to 14.
        for (float d = 0f; d < path.length * 1.2f; d += path.length / 24f)
        {
            // WorldToScreenPoint gives a Vector3; the implicit conversion to Vector2 drops its
            // depth.
            Vector2 at = Camera.main.WorldToScreenPoint(path.GetPointAtDistance(d));
            // Invariant culture keeps a dot as the decimal mark whatever the machine's locale, so
            // the space-separated move command always reads the same numbers.
            Do("move " + at.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + at.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        Do("wait 12", "click Button_Continue", "wait 4");
        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
    }

    /// <summary>Once the day's customer has spoken, goes back to the title and loads the save of the day just begun from the load menu (its oldest row of that day).</summary>
    void ReloadTheDay()
    {
        // The index is zero-based, so currentDayIndex 1 gives the prefix "Day 2 |".
        string day = "Day " + (PlayerData.currentSave.currentDayIndex + 1) + " |";
        Do("wait 10", "click Button_TitleMenu", "wait 3", "click StartGameButton", "wait 2", "click Entry_Slot1", "wait 2");
        // Only active texts are searched; Last throws when no row of that day is listed, which
        // fails the test at this point.
        LoadGameEntry row = Find("Days").GetComponentsInChildren<LoadGameEntry>().Last(e => e.GetComponentsInChildren<TMP_Text>().Any(t => t.text.StartsWith(day)));
        // Clicking the row's own object loads that save; the wait lets the main scene come back
        // before the check.
        UnityEngine.EventSystems.EventSystem.Click(row.gameObject);
        Do("wait 4");
        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each day is played, ended and reloaded from the load menu, so every assertion after a reload
    /// checks what that day's save kept.
    /// </summary>
    [Fact]
    public void DaysOneToThreeArePlayedWithTheirVisitsEndedAndReloaded()
    {
        Open(new PlayerData { hasSeenIntro = true });
        Do("wait 10", "click Nav_Up", "drag ItemWrapper_Foxglove ItemSlot", "click Button_UseItem", "click Button_ExitIdentified_Mouse", "wait 10", "key Click", "wait 3");
        EndTheDay();
        ReloadTheDay();

        Do("wait 10", "click Nav_Up");
        // Records the bell's starting shelf so it can be put back there and checked after the
        // reload.
        string bellShelf = Find("ItemWrapper_DeskBell").GetComponent<Item>().currentLocation.name;
        // Puts the bell in a required slot and then back on its shelf, so only the foxglove and
        // mandrake are in the slots when the items are used.
        Do("drag ItemWrapper_DeskBell ItemsRequiredSlot2", "drag ItemWrapper_DeskBell " + bellShelf);
        Do("drag ItemWrapper_Foxglove ItemsRequiredSlot1", "drag ItemWrapper_Mandrake ItemsRequiredSlot2");
        Assert.Contains("All items are correct", Do("click Button_UseItems", "wait 12"));
        Assert.False(Find("Cat").activeSelf);
        Do("click Button_OK", "wait 3");
        EndTheDay();
        ReloadTheDay();

        // After the reload the cat stays hidden until the customer's ten seconds have passed.
        Assert.False(Find("Cat").activeSelf);
        Assert.Equal(bellShelf, Find("ItemWrapper_DeskBell").GetComponent<Item>().currentLocation.name);
        Do("wait 10");
        Assert.True(Find("Cat").activeSelf);
        Do("click Nav_Up", "drag ItemWrapper_Mandrake ItemSlot");
        Assert.Contains("Correct item used (item 2)", Do("click Button_UseItem"));
        Assert.Contains("That will not help me.", Do("click Button_ExitIdentified_Mouse", "wait 10"));
        // After this day's wrong answer the save holds a dread of 3.
        Assert.Equal(3, PlayerData.currentSave.currentDread);
        EndTheDay();
        ReloadTheDay();
        // Three ended days leave the reloaded save on the zero-based day index 3.
        Assert.Equal(3, PlayerData.currentSave.currentDayIndex);
        Assert.True(Find("Cat").activeSelf);
    }

    /// <summary>Opens the desk drawer and starts exploring.</summary>
    void Explore()
    {
        Do("click Button_Drawer", "wait 3", "click ExploreButton", "wait 2");
    }

    [Fact]
    public void ExploringSwitchesToTheFenMapWhoseChapelShowsTheClockSolutionAndTheMillsClueCardStaysRetired()
    {
        Open(new PlayerData { currentVisitIndex = 0 });
        Explore();
        // The chapel highlight belongs to the fen map, so it is inactive until RightShoulder
        // switches maps.
        Assert.False(Find("Highlight_Fen_Chapel").activeInHierarchy);
        Do("key RightShoulder");
        Assert.True(Trigger("Trigger_SwitchedMap").IsSet());
        Assert.Contains("its hours marked with moons", Do("click Highlight_Fen_Chapel", "wait 2"));
        Assert.True(Find("ClockPuzzleSolution(Clone)").activeInHierarchy);
        Do("click Button_OK", "wait 2", "click ExploreButton", "wait 2", "key LeftShoulder");
        Do("click Highlight_Marshwick", "wait 2", "click Button_OK", "wait 2");

        // Reloading the latest autosave rebuilds the shop from the save, so the mill clue's
        // absence shows it was stored as retired and not only hidden.
        PlayerData.Load(PlayerData.GetLatestAutosave());
        Load("Scene_Main");
        Assert.Null(Find("ItemWrapper_Clue_Mill"));
        Assert.NotNull(Find("ItemWrapper_Map_Fen"));
    }

    [Fact]
    public void EndDayAfterTheChapelsOpenCasketStartsTheCasketEnding()
    {
        // Three NewDay calls set the save's day before the game starts.
        PlayerData save = new PlayerData();
        save.NewDay();
        save.NewDay();
        save.NewDay();
        save.currentVisitIndex = 0;
        // The farewell trigger needs GameData, so it is set in setUp after the data is loaded.
        Open(save, setUp: () => PlayerData.currentSave.SetNamedTrigger(Trigger("Trigger_WrenFarewell")));
        Assert.Contains("Something still waits in the fen's chapel.", Do("click EndDayButton"));
        Explore();
        Assert.Contains("an old casket lies open", Do("key RightShoulder", "click Highlight_Fen_Chapel", "wait 2"));
        Assert.True(Trigger("CasketOpened").IsSet());
        Do("click Button_OK", "wait 2", "click EndDayButton");
        Assert.Equal("The Open Casket", Text("Text_Title"));
        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EndDayOnThePostGameDayAfterTheCasketEndingKeepsTheShopOpen()
    {
        PlayerData save = new PlayerData();
        // The casket is added and used before the start, so the save already records it as used.
        for (int i = 0; i < 4; i++) save.NewDay();
        save.AddItem("NaleanCasket");
        save.UseItem("NaleanCasket");
        Open(save, setUp: () => PlayerData.currentSave.SetNamedTrigger(Trigger("CasketOpened")));
        Assert.Contains("The shop stays open now, night after night.", Do("click EndDayButton", "wait 3"));
        Assert.False(Find("EndingHandler").activeInHierarchy);
        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheSummaryShowsTheCasketEndingAndWrensCardThenTheCreditsScrollTheirNames()
    {
        Open(new PlayerData(), "Scene_EndGameSummary", () => PlayerData.currentSave.SetNamedTrigger(Trigger("CasketOpened")));
        // Comparing tuples checks both texts in one assertion.
        Assert.Equal(("I", "The keeper of the casket"), (Text("Text_Numeral"), Text("Text_Title")));
        Assert.Equal(("Wren", "Alive"), (Text("Text_CharacterName"), Text("Text_CharacterStatus")));
        Assert.Equal("Wren still tends the churchyard, and sleeps through the night.", Text("Text_CharacterSummary"));

        Do("wait 5", "click Button_Continue", "wait 3");
        GameObject credits = Find("CreditsList");
        Assert.True(credits.activeInHierarchy);
        // Names are compared in hierarchy order, so the order of the credits matters as well as
        // their text.
        Assert.Equal(new[] { "Ada Moss", "Tom Reed", "Ivy Hale" }, credits.GetComponentsInChildren<CreditName>().Select(n => n.GetComponent<TMP_Text>().text));
        // A value strictly between the scrollbar's ends shows the list has moved off one end
        // without reaching the other.
        Assert.InRange(Find("Scrollbar").GetComponent<Scrollbar>().value, 0.01f, 0.99f);
    }

    [Fact]
    public void WithAutoLabellingWrensFoxgloveIsLabelledWithItsNameWhenIdentified()
    {
        // Auto-labelling is switched on in setUp, after the data is loaded and before the scene
        // opens.
        Open(new PlayerData(), setUp: () => PlayerPrefManager.Instance.SaveAutoLabelling(true));
        Do("wait 10", "click Nav_Up", "drag ItemWrapper_Foxglove ItemSlot", "click Button_UseItem", "click Button_ExitIdentified_Mouse", "wait 10", "key Click", "wait 3");
        Assert.Equal("Foxglove", PlayerData.currentSave.GetSavedItem("Foxglove").label.labelText);
        Assert.Equal("", PlayerData.currentSave.GetSavedItem("Jar_Chamomile").label.labelText);
        // Loading the scene again checks that the label comes back from the save and not only from
        // the live object.
        Load("Scene_Main");
        Assert.Equal("Foxglove", Text("SmallLabel_Foxglove"));
    }

    [Fact]
    public void TheInsanityMeterLightsAMarkPerPointOfDread()
    {
        Open(new PlayerData { currentVisitIndex = 0, currentDread = 12 });
        // GetComponentsInChildren returns the meter's own Transform first, which Skip(1) drops;
        // true keeps inactive marks, and all descendants are counted, not only direct children.
        GameObject[] fills = Find("InsanityMeter").GetComponentsInChildren<Transform>(true).Skip(1).Select(t => t.gameObject).ToArray();
        Assert.Equal(40, fills.Length);
        // A dread of 12 lights 12 of the 40 marks.
        Assert.Equal(12, fills.Count(f => f.activeSelf));
    }

    [Fact]
    public void TheAddToSlotKeyWithNoSlotOpenLeavesTheItemWhereItIs()
    {
        Open(new PlayerData { currentVisitIndex = 0 });
        Do("click Nav_Up");
        // The mouse is set over the foxglove's screen point so the key acts on it; the Vector3
        // from WorldToScreenPoint converts to Vector2.
        Mouse.current.position.Set(Camera.main.WorldToScreenPoint(Find("ItemWrapper_Foxglove").transform.position));
        Do("key AddItemToSlot");
        Assert.Equal("Shelf_1", Find("ItemWrapper_Foxglove").GetComponent<Item>().currentLocation.name);
    }

    [Fact]
    public void OlderShopKeepsItsExploreTokensInTheSaveAsTheyFlyIn()
    {
        // Both the save's scene and the loaded scene are the older "Main", not "Scene_Main".
        Open(new PlayerData { currentScene = "Main", currentExploreTokens = 3 }, "Main");
        Do("click ItemGet_Envelope_Stone", "click DeskItem_Envelope(Clone)", "click Button_LetterOpen");
        // TokenMover objects exist while the tokens are still flying, before the wait.
        Assert.NotEmpty(Object.FindObjectsOfType<TokenMover>());
        Do("wait 4");
        // Opening the letter takes the save from 3 tokens to 5.
        Assert.Equal(5f, PlayerData.instance.currentExploreTokens);
    }

    [Fact]
    public void OlderLoadListDatesTheSecondDay()
    {
        // The day-two save is written as an autosave and then replaced by an empty one, so the
        // load list has to read the date from what was stored.
        PlayerData save = new PlayerData { hasSeenIntro = true };
        save.NewDay();
        PlayerData.Load(save);
        PlayerData.Autosave();
        PlayerData.Load(new PlayerData());
        log.Append(GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data")));
        // The two waits let the title screen finish before the load button is clicked.
        Do("wait 8", "wait 5", "click Btn_LoadGame");
        Assert.Equal("Day 2 - 2nd October", Find("Saves").GetComponentsInChildren<TMP_Text>().First(t => t.name == "Text_Day").text);
    }
}
