/*
 * Plays through hint narration, achievement and stat output, leaving mid-speech, moving the day's
 * item, explore with inspection and the inspect box's hover, through GameHost commands and direct
 * EventSystem clicks. OpenShop loads a fresh PlayerData, starts the host, lets an optional setUp
 * edit the save, then loads Scene_Main, so those edits are in place before the scene is built.
 * RunUntil and ClickWhenShown step the engine in 0.1 s slices to wait for objects that appear
 * later. Only currentInspectType is reset per test; the base class gives each test its own data
 * folder.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class JoinsTests : GameTest
{
    public JoinsTests()
    {
        InspectModeTracker.currentInspectType = null;
    }

    /// <summary>Starts the game and opens the shop on a new save (setUp may change it); returns what was shown.</summary>
    static string OpenShop(Action<PlayerData> setUp = null)
    {
        // A new save is loaded before the host starts so nothing from an earlier test's save is
        // carried in.
        PlayerData.Load(new PlayerData());
        string shown = GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        // setUp runs between Start and the scene load, so a change such as SetStartDay(4) is
        // already in the save when Scene_Main reads it.
        setUp?.Invoke(PlayerData.currentSave);
        SceneManager.LoadScene("Scene_Main");
        return shown + GameHost.Command("wait 1");
    }

    static void VisitDone(PlayerData save)
    {
        // Sets currentVisitIndex to 0 on the save; passed as setUp by the tests that move and
        // inspect items.
        save.currentVisitIndex = 0;
    }

    /// <summary>
    /// Looks the item up by the wrapper name "ItemWrapper_" + id; throws when the wrapper is
    /// missing, as Find then returns null.
    /// </summary>
    static Item ItemOf(string id) => Find("ItemWrapper_" + id).GetComponent<Item>();

    static bool RunUntil(Func<bool> done, float seconds)
    {
        // Runs the engine 0.1 s at a time until done is true or the seconds are used up, about 80
        // steps for 8 s, then asks done once more so the result reflects the final state.
        for (float t = 0f; t < seconds && !done(); t += 0.1f) Engine.Run(0.1f);
        return done();
    }

    /// <summary>
    /// Checks for null first, since Find returns null for a missing name and activeInHierarchy
    /// would then throw.
    /// </summary>
    static bool Shown(string name) => Find(name) != null && Find(name).activeInHierarchy;

    static void ClickWhenShown(string name)
    {
        // Fails with the object's name when it is not active within 8 s; the click is sent only
        // after it is shown.
        Assert.True(RunUntil(() => Shown(name), 8f), name + " is not shown");
        GameHost.Command("click " + name);
    }

    [Fact]
    public void TheHintButtonNarratesTheAskedItemsHintsTheRepeatButtonRepeatsThemAndTheDiaryWithholdsNoHints()
    {
        OpenShop();
        GameHost.Command("wait 10");
        // Each HintButton click is expected to narrate the next hint; raising ResetHintAction
        // makes the button start from the first hint again.
        Assert.Contains("Wren's heart races. A plant on the shelf is known to slow it.", GameHost.Command("click HintButton"));
        Assert.Contains("Foxglove, with its purple bells, steadies a racing heart.", GameHost.Command("click HintButton"));
        GameHost.Command("wait 6");
        Assert.Contains("Foxglove, with its purple bells, steadies a racing heart.", GameHost.Command("click RepeatHintButton"));
        GameData.Get<GameEvent>("ResetHintAction").Raise();
        Assert.Contains("Wren's heart races.", GameHost.Command("click HintButton"));

        // The diary's load output must hold the thisIsTheEnd unlock and must not mention
        // masterThaumaturge.
        LoadingScreen.LoadScene("Scene_Diary");
        string diary = GameHost.Command("wait 1");
        Assert.Contains("Galaxy: achievement thisIsTheEnd unlocked", diary);
        Assert.DoesNotContain("masterThaumaturge", diary);
    }

    [Fact]
    public void WhileTheAskedItemDriftsInTheVaultsPortalTheHintButtonNarratesTheVaultsHints()
    {
        // Starting on day 4, the hints expected are the vault's, and the moonwort is taken from
        // there and used.
        OpenShop(save => save.SetStartDay(4));
        GameHost.Command("wait 10");
        Assert.Contains("Your uncle kept his rarest plants in the vault.", GameHost.Command("click HintButton"));
        Assert.Contains("The moonwort drifts in the vault's portal. Take it from there.", GameHost.Command("click HintButton"));

        GameHost.Command("click Nav_Up");
        GameHost.Command("drag ItemWrapper_Moonwort ItemSlot");
        Assert.Contains("Correct item used", GameHost.Command("click Button_UseItem"));
    }

    [Fact]
    public void AchievementsAndStatsEarnedInPlayReachTheSignedInGalaxy()
    {
        // OpenShop's returned text includes what Start printed, so the sign-in line is checked
        // there.
        Assert.Contains("Galaxy: signed in as local user", OpenShop());
        GameHost.Command("wait 10");
        GameHost.Command("click Nav_Up");
        GameHost.Command("drag ItemWrapper_Foxglove ItemSlot");
        GameHost.Command("click Button_UseItem");
        GameHost.Command("click Button_ExitIdentified_Mouse");
        GameHost.Command("wait 10");
        // The key press and the following wait are joined so the unlock line is found in either
        // output.
        Assert.Contains("Galaxy: achievement firstCustomer unlocked", GameHost.Command("key Click") + GameHost.Command("wait 3"));

        // Only the cat's touch area that is shown is clicked: the sitting one if active, else the
        // sleeping one.
        Assert.Contains("Galaxy: stat catPets = 1", GameHost.Command(Shown("TouchArea_Sitting") ? "click TouchArea_Sitting" : "click TouchArea_Sleeping"));
    }

    [Fact]
    public void LeavingTheShopMidSpeechLeavesNoErrorBehind()
    {
        OpenShop();
        GameHost.Command("wait 2");
        // Click and wait outputs are joined; no "Exception" may appear in the ten seconds after
        // leaving.
        string after = GameHost.Command("click Button_TitleMenu") + GameHost.Command("wait 10");
        Assert.Contains("Scene loaded: Scene_TitleMenu", after);
        Assert.DoesNotContain("Exception", after);
    }

    [Fact]
    public void TheDaysItemKeepsThePlaceItWasMovedToAcrossAReload()
    {
        OpenShop(VisitDone);
        GameHost.Command("drag ItemWrapper_Letter_Welcome Shelf_1");
        Assert.Equal("Shelf_1", ItemOf("Letter_Welcome").currentLocation.name);

        PlayerData.Autosave();
        PlayerData.Load(PlayerData.GetLatestAutosave());
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 1");
        // Assert.Single checks the reload built exactly one Letter_Welcome item, not a second copy
        // beside the moved one.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Item>(), i => i.itemData != null && i.itemData.ID == "Letter_Welcome");
        Assert.Equal("Shelf_1", ItemOf("Letter_Welcome").currentLocation.name);
    }

    [Fact]
    public void AMapUsedInAnExploreWithAnInspectionGoesBackToItsPlace()
    {
        OpenShop(VisitDone);
        GameHost.Command("click Button_Drawer");
        GameHost.Command("wait 3");
        GameHost.Command("click ExploreButton");
        GameHost.Command("wait 1");
        // The right click goes to the jar through EventSystem directly rather than a text command.
        EventSystem.Click(ItemOf("Jar_Chamomile").gameObject, PointerEventData.InputButton.Right);
        GameHost.Command("wait 1");
        Assert.Equal(Mode.Inspect, ModeTracker.currentMode);
        GameHost.Command("click Button_Back");
        Assert.Equal(Mode.Explore, ModeTracker.currentMode);

        GameHost.Command("click Button_ExitExplore_Mouse");
        GameHost.Command("wait 1");
        Assert.Equal("Desk", ItemOf("Map_Marshwick").currentLocation.name);
        // After returning to Desk, the map's local x must be 0 within one decimal place.
        Assert.Equal(0f, ItemOf("Map_Marshwick").transform.localPosition.x, 1);
    }

    [Fact]
    public void TheInspectBoxStaysOpenWhileHovered()
    {
        OpenShop(VisitDone);
        Item jar = ItemOf("Jar_Chamomile");
        EventSystem.Click(jar.gameObject, PointerEventData.InputButton.Right);
        GameHost.Command("wait 1");
        // The pointer stays on the jar while ten frames of 1/60 s are stepped; in each, the box
        // must stay active and not be tweening.
        Mouse.current.position.Set(Camera.main.WorldToScreenPoint(jar.transform.position));
        GameHost.Command("wait 0.5");
        GameObject box = Find("InspectInfoBox").transform.GetChild(0).gameObject;
        for (int i = 0; i < 10; i++)
        {
            Engine.Step(1f / 60f);
            Assert.True(box.activeSelf);
            Assert.False(LeanTween.isTweening(box));
        }
        GameHost.Command("click Type_Smell");
        Assert.Equal("Sweet, like baked apples.", Find("Text_Info").GetComponent<TMPro.TMP_Text>().text);
        Assert.True(box.activeSelf);
    }
}
