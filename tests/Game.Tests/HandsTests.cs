/*
 * Drives the game end to end through GameHost text commands: settings sliders, inspection with
 * typed labels, hover tooltips, a gesture made while holding an item, gamepad scheme switching, a
 * key puzzle and the data validator. Each test opens a scene through Start or OpenShop, sends
 * commands whose printed output Do joins, then checks that text together with live objects and
 * PlayerData.currentSave. The constructor and Dispose both call NewProcess, and Dispose also
 * resets the engine, the settings flag and the active canvas, so static state from one test does
 * not carry into the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The player's hands in the start: sliders, right click, typing, hover, held drags, the gamepad, same-named objects, inspector buttons.</summary>
[Collection("Engine")]
public class HandsTests : GameTest
{
    /// <summary>
    /// Clears the loaded save, the settings instance and the inspect type before the test as well,
    /// since static state outlives test instances.
    /// </summary>
    public HandsTests()
    {
        NewProcess();
    }

    public override void Dispose()
    {
        // The engine and static game state are reset while GAME_DATA_PATH still points at this
        // test's folder; base.Dispose runs last, clearing the variable and deleting the folder.
        Engine.Reset();
        NewProcess();
        // A test can open settings and switch canvases; these two lines put them back to off and
        // MainGame.
        GlobalReferences.settingsAreEnabled = false;
        ActiveCanvasHandler.SetActiveCanvas(CanvasType.MainGame);
        base.Dispose();
    }

    /// <summary>
    /// Starts the host on the "data" folder beside the test binaries, at FirstScene unless a scene
    /// name is given, and returns what it printed.
    /// </summary>
    static string Start(string scene = GameHost.FirstScene) => GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"), scene);

    /// <summary>
    /// Runs the commands in order and joins their outputs, so one Contains can find text printed by
    /// any of them.
    /// </summary>
    static string Do(params string[] commands) => string.Concat(commands.Select(GameHost.Command));

    /// <summary>
    /// Starts at the first scene, then loads Scene_Main directly and waits 1 s before the test
    /// reads its objects.
    /// </summary>
    static void OpenShop()
    {
        Start();
        SceneManager.LoadScene("Scene_Main");
        Do("wait 1");
    }

    /// <summary>
    /// Text includes inactive children (includeInactive true); Shown below reads only active ones,
    /// the value visible on a slider or toggle.
    /// </summary>
    static string Text(string name) => Find(name).GetComponentInChildren<TMP_Text>(true).text;

    static string Shown(string slider) => Find(slider).GetComponentInChildren<TMP_Text>().text;

    [Fact]
    public void SlidersAndWindowedModeSetByThePlayerAreHeardAndComeBackAfterARestart()
    {
        // The music slider is dragged to x 940 and the sfx slider only clicked; the checks expect
        // volumes 0.2 and 0.5, and later the labels "40%" and "50%".
        OpenShop();
        Do("click Button_Settings", "wait 1", "press Slider_Music", "move 940 540", "release", "click Slider_Sfx");
        Do("click Tab_Gameplay", "wait 1", "press Slider_Sensitivity", "move 1040 540", "release");
        Do("click Tab_Visuals", "wait 1", "click Toggle_Windowed");
        Assert.Equal((0.2f, 0.5f), (Music().volume, SoundManager.Instance.efxSource.volume));

        // NewProcess drops the settings instance and the loaded save but keeps PlayerPrefs and
        // this test's data folder, so the second OpenShop sees what a restarted program would.
        NewProcess();
        OpenShop();
        Do("wait 2");
        Assert.Equal((0.2f, 0.5f), (Music().volume, SoundManager.Instance.efxSource.volume));
        Do("click Button_Settings", "wait 1");
        Assert.Equal(("40%", "50%"), (Shown("Slider_Music"), Shown("Slider_Sfx")));
        Do("click Tab_Gameplay", "wait 1");
        Assert.Equal("90%", Shown("Slider_Sensitivity"));
        Do("click Tab_Visuals", "wait 1");
        Assert.Equal("ON", Shown("Toggle_Windowed"));
    }

    /// <summary>
    /// Picks, among SoundManager's AudioSources, the one whose clip name starts with "mainTheme";
    /// First throws if there is none.
    /// </summary>
    static AudioSource Music() => SoundManager.Instance.GetComponents<AudioSource>().First(a => a.clip != null && a.clip.name.StartsWith("mainTheme"));

    [Fact]
    public void ARightClickInspectsAndATypedLabelComesBackAfterAReload()
    {
        OpenShop();
        // Command output shows text as "\"text\"  (ObjectName)", which these Contains checks
        // match.
        Assert.Contains("Start inspecting ItemWrapper_Jar_Chamomile", Do("rclick ItemWrapper_Jar_Chamomile"));
        Assert.Contains("\"Dried flower heads, pale as straw.\"  (Text_Info)", Do("move 960 540"));

        // The text is typed with two spaces and the save is expected to hold "Calm tea" with one;
        // the two Button_Back clicks leave the editor and then inspection.
        Do("click Button_EditLabel", "click InputField_Label", "type Calm  tea", "key Enter", "click Button_Back", "click Button_Back");
        Assert.Equal("Calm tea", PlayerData.currentSave.GetSavedItem("Jar_Chamomile").label.labelText);
        Assert.Equal("Calm tea", Text("SmallLabel_Jar_Chamomile"));

        Do("rclick ItemWrapper_Foxglove", "click Button_EditLabel", "click Tab_Colours", "click Colour_2", "click InputField_Label", "type Heart", "key Enter");
        Do("click Button_Back", "click Button_Back", "rclick ItemWrapper_Jar_Chamomile", "click Button_EditLabel", "click InputField_Label");
        // One Backspace per character of the old label, 8 here, empties the field before Enter.
        for (int i = 0; i < "Calm tea".Length; i++) Do("key Backspace");
        Do("key Enter", "click Button_Back", "click Button_Back");
        Assert.Equal(("Heart", "Colour_Rose"), (PlayerData.currentSave.GetSavedItem("Foxglove").label.labelText, PlayerData.currentSave.GetSavedItem("Foxglove").label.colourID));

        // Autosave, load the latest autosave and reload the scene: after this round trip the
        // cleared label must read "" and Foxglove's "Heart".
        PlayerData.Autosave();
        PlayerData.Load(PlayerData.GetLatestAutosave());
        SceneManager.LoadScene("Scene_Main");
        Do("wait 1");
        Assert.Equal(("", "Heart"), (Text("SmallLabel_Jar_Chamomile"), Text("SmallLabel_Foxglove")));
    }

    [Fact]
    public void MovingThePointerShowsAndHidesTheHoverTooltips()
    {
        OpenShop();
        Assert.Contains("\"Hear the last hint again\"  (Text_Tooltip)", Do("move 1860 1020"));
        GameObject tooltip = Find("Tooltip(Clone)");
        Assert.True(tooltip.activeSelf);

        // The cat's world position is turned into screen pixels so the pointer can be moved onto
        // it.
        Vector2 cat = Camera.main.WorldToScreenPoint(UnityEngine.Object.FindObjectOfType<Cat>().transform.position);
        // Invariant formatting writes the coordinates with '.' as decimal separator whatever the
        // machine's culture.
        Do(FormattableString.Invariant($"move {cat.x} {cat.y}"));
        Assert.False(tooltip.activeSelf);
        Assert.True(Find("TooltipBar").activeSelf);
        Assert.StartsWith("The shop cat.", Text("Text_Tooltips"));
    }

    [Fact]
    public void ACircleDrawnHoldingTheCompassIsDetected()
    {
        OpenShop();
        // Pressing the compass and moving to (965, 540) puts the pointer on a circle of radius 5
        // around (960, 540).
        Do("press ItemWrapper_Compass", "move 965 540");
        // Sixteen steps of π/4 go round that circle twice, ending back at (965, 540); for i = 1
        // the point is (963.54, 543.54) after "0.##" rounding.
        for (int i = 1; i <= 16; i++)
            Do(FormattableString.Invariant($"move {960 + 5 * Mathf.Cos(i * Mathf.PI / 4):0.##} {540 + 5 * Mathf.Sin(i * Mathf.PI / 4):0.##}"));
        Do("release");
        Assert.True(PlayerData.currentSave.TriggerIsSet(GameData.Get<NamedTrigger>("Trigger_CompassCircled")));
        Assert.True(Find("Needle").activeInHierarchy);
    }

    [Fact]
    public void AGamepadPressSwitchesTheSchemeAndTheMouseSwitchesBack()
    {
        OpenShop();
        try
        {
            Assert.Contains("CHANGE CONTROLS: Gamepad", Do("pad buttonSouth"));
            Assert.Equal(ControlScheme.gamepadScheme, InputManager.currentControlScheme);
            Assert.False(Cursor.visible);
            Do("move 100 100");
            Assert.Equal(ControlScheme.mouseScheme, InputManager.currentControlScheme);
            Assert.True(Cursor.visible);
        }
        finally
        {
            // Gamepad.current is removed in finally, even when an assert fails, so later tests do
            // not start with a gamepad present.
            InputSystem.RemoveDevice(Gamepad.current);
        }
    }

    [Fact]
    public void TheOlderKeyPuzzlesRightKeyIsPickedByItsPicture()
    {
        // The save starts in the GameOver scene; after the start wait, GameOver is loaded through
        // LoadingScreen.
        PlayerData.Load(new PlayerData { currentScene = "GameOver" });
        Start();
        Do("wait 8");
        LoadingScreen.LoadScene("GameOver");
        Do("wait 3");
        for (int round = 1; round <= 3; round++)
        {
            // Each round reads the "look" listing, takes the number after Lock_ in Image_Lock's
            // picture and clicks the KeyEnd#n image whose picture ends in that same number; a
            // failed match gives "" and the click names no object.
            string look = Do("look");
            string lockEnd = Regex.Match(look, @"image Image_Lock: Lock_(\d+)").Groups[1].Value;
            string key = Regex.Match(look, @"image (KeyEnd#\d+): KeyEnd_" + lockEnd + "\n").Groups[1].Value;
            Do("click " + key, "wait 3");
        }
        Assert.True(Find("Button_Continue").activeSelf);
    }

    [Fact]
    public void TheStoryViewerOpensByNameAndTheShopsValidatorKnowsTheItemsTheShopStartsWith()
    {
        // Starting straight at StoryViewer must print "DAY 2"; the validator object is absent
        // there and only looked for after Scene_Main loads.
        Assert.Contains("\"DAY 2\"", Start("StoryViewer"));
        Assert.Equal("StoryViewer", SceneManager.GetActiveScene().name);
        Assert.Null(Find("DataValidator"));

        SceneManager.LoadScene("Scene_Main");
        // The "button" command is given the DataValidator object and a method name; each run's
        // output is checked for lines the validator prints.
        Assert.Contains("Searching for item: Mandrake\nItem owned from start\nPage owned from start\n", Do("button DataValidator RunItemSearch"));
        string validated = Do("button DataValidator ValidateData");
        Assert.Contains("__________Visit1__________\nItem required: Foxglove\n", validated);
        Assert.DoesNotContain("You do not have this item yet", validated);
        Assert.Contains("Wren visits - 4\n", validated);
    }
}
