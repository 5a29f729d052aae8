/*
 * Covers the shop scene on a new save: Wren's visit, the desk books, map exploration, opening
 * letters and the character bios. Each test opens the shop through OpenShop and drives the game
 * with GameHost text commands (wait, click, drag, key, look). Checks are made on the returned
 * text, on on-screen TMP text gathered by Texts, on item locations from Location and on fields of
 * PlayerData.currentSave. Several tests rewrite Day1_Wren's visitEvents or seed the save through
 * the setUp hook before Scene_Main loads.
 */
using System;
using System.IO;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Sharing the "Engine" collection with StartTests makes xUnit run these tests one at a time rather
/// than in parallel, which matters because they share static state such as PlayerData.currentSave
/// and the active scene.
/// </summary>
[Collection("Engine")]
public class VisitTests : GameTest
{
    /// <summary>Opens the shop on a new save (setUp may change it); with visitDone the day's visit is over, so no customer comes.</summary>
    static string OpenShop(bool visitDone = false, Action<PlayerData> setUp = null)
    {
        // A blank save is loaded before GameHost.Start, so no test inherits progress from the one
        // before it.
        PlayerData.Load(new PlayerData());
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        // This change and the setUp callback both run after GameHost.Start but before Scene_Main
        // loads, so the scene starts from the altered save and data.
        if (visitDone) PlayerData.currentSave.currentVisitIndex = 0;
        setUp?.Invoke(PlayerData.currentSave);
        SceneManager.LoadScene("Scene_Main");
        // The output of the first wait is returned so callers can check what appeared as the shop
        // opened, such as a map event restored on load.
        return GameHost.Command("wait 1");
    }

    /// <summary>
    /// Example: Location("Foxglove") finds ItemWrapper_Foxglove and returns the name of its Item's
    /// current location, such as "Shelf_1".
    /// </summary>
    static string Location(string item) => Find("ItemWrapper_" + item).GetComponent<Item>().currentLocation.name;

    /// <summary>
    /// Joins the text of every TMP_Text with exactly this name, adding a newline after each one;
    /// the result is empty if none match. The trailing newline lets tests match "Foxglove\n" as a
    /// whole name. This overload of FindObjectsOfType returns only active objects, and their order
    /// is not fixed, so tests use Contains.
    /// </summary>
    static string Texts(string name)
    {
        string all = "";
        foreach (TMP_Text t in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
            if (t.name == name) all += t.text + "\n";
        return all;
    }

    /// <summary>Waits for Wren to ask for her plant, looks up at the counter and puts the plant in the slot.</summary>
    static string GivePlant(string plant)
    {
        GameHost.Command("wait 10");
        GameHost.Command("click Nav_Up");
        GameHost.Command("drag ItemWrapper_" + plant + " ItemSlot");
        // The output of this click carries the verdict that tests check, such as "Correct item
        // used" or "Incorrect item".
        return GameHost.Command("click Button_UseItem");
    }

    [Fact]
    public void WrensVisitPlaysThroughWhenHerPlantIsGiven()
    {
        // OpenShop's output is joined with a further wait so the greeting is found whichever of
        // the two commands printed it.
        string shop = OpenShop() + GameHost.Command("wait 3");
        Assert.Contains("Evening. My heart has raced since the storm.", shop);
        Assert.True(PlayerData.currentSave.visitIsActive);

        Assert.Contains("Correct item used", GivePlant("Foxglove"));
        Assert.Contains("Purple bells", Texts("Text_ItemDesc"));
        Assert.Contains("Foxglove... my mother used it.", GameHost.Command("click Button_ExitIdentified_Mouse") + GameHost.Command("wait 10"));
        Assert.Equal("Counter", Location("Envelope_Wren"));

        // The Click key moves past the thanks dialogue, which ends the visit and files the
        // identified plant, its book page and the HelpedWren trigger.
        string after = GameHost.Command("key Click") + GameHost.Command("wait 3");
        Assert.Contains("Trying to unlock achievement firstCustomer", after);
        Assert.Contains("Letters can be opened on the desk.", after);
        Assert.True(PlayerData.currentSave.GetSavedItem("Foxglove").identified);
        Assert.Contains("Foxglove", PlayerData.currentSave.itemBookPagesOwned);
        Assert.True(GameData.Get<NamedTrigger>("Trigger_HelpedWren").IsSet());
        Assert.False(PlayerData.currentSave.visitIsActive);
        Assert.Equal("Shelf_1", Location("Foxglove"));
    }

    [Fact]
    public void AWrongPlantCostsDreadAndWrenKeepsWaiting()
    {
        OpenShop();
        Assert.Contains("Incorrect item", GivePlant("Mandrake"));
        GameHost.Command("wait 1");

        // Dread on a new save after one wrong plant; the plant goes back to Shelf_1 and the
        // request panel stays open.
        Assert.Equal(8, PlayerData.currentSave.currentDread);
        Assert.Contains("That does not seem right.", Texts("Text_Narration"));
        Assert.Equal("Shelf_1", Location("Mandrake"));
        Assert.True(Find("ItemRequiredPanel").activeInHierarchy);
        Assert.True(PlayerData.currentSave.visitIsActive);

        // The visit is still active, so the slot can be filled again without waiting for a new
        // request.
        GameHost.Command("drag ItemWrapper_Foxglove ItemSlot");
        Assert.Contains("Correct item used", GameHost.Command("click Button_UseItem"));
    }

    /// <summary>
    /// Replaces Day1_Wren's event list with the named SequencedEvent assets in the given order. For
    /// example, ("Wren_NeedsPair", "Wren_Thanks") gives a two-step visit. It is only called inside
    /// setUp, so the change is in place before Scene_Main starts.
    /// </summary>
    static void WrensVisitIs(params string[] events)
    {
        SequencedEvent[] sequence = new SequencedEvent[events.Length];
        for (int i = 0; i < events.Length; i++) sequence[i] = GameData.Get<SequencedEvent>(events[i]);
        GameData.Get<VisitData>("Day1_Wren").visitEvents = sequence;
    }

    [Fact]
    public void AnOKStepAfterHerPlantTakesOneClickAndTheVisitGoesOn()
    {
        // A freshly created InputRequiredEvent sits between the request and the thanks, so one
        // Button_OK click has to move the visit on to Wren_Thanks.
        OpenShop(setUp: save => GameData.Get<VisitData>("Day1_Wren").visitEvents = new[] { GameData.Get<SequencedEvent>("Wren_NeedsFoxglove"),
            ScriptableObject.CreateInstance<InputRequiredEvent>(), GameData.Get<SequencedEvent>("Wren_Thanks") });
        GivePlant("Foxglove");
        GameHost.Command("click Button_ExitIdentified_Mouse");
        GameHost.Command("wait 2");

        Assert.Contains("Foxglove... my mother used it.", GameHost.Command("click Button_OK") + GameHost.Command("wait 2"));
        Assert.True(PlayerData.currentSave.visitIsActive);
    }

    [Fact]
    public void OfferedAChoiceWrenTakesEitherPlantAndTheChoiceDecidesWhatFollows()
    {
        OpenShop(setUp: save => WrensVisitIs("Wren_ChoosesPlant"));
        GameHost.Command("wait 3");
        Assert.Contains("Foxglove\n", Texts("Text_ItemName"));
        Assert.Contains("Mandrake\n", Texts("Text_ItemName"));

        GameHost.Command("click Nav_Up");
        GameHost.Command("drag ItemWrapper_Mandrake ItemSlot");
        // "(item 2)" shows that Mandrake matched the second of the offered plants, and that branch
        // goes on to a different line and a different dread value.
        Assert.Contains("Correct item used (item 2)", GameHost.Command("click Button_UseItem"));
        string after = GameHost.Command("click Button_ExitIdentified_Mouse") + GameHost.Command("wait 2");
        Assert.Contains("That will not help me.", after);
        Assert.DoesNotContain("my mother used it", after);
        Assert.Equal(3, PlayerData.currentSave.currentDread);
    }

    [Fact]
    public void WrenCanAskForTwoPlantsAtOnce()
    {
        OpenShop(setUp: save => WrensVisitIs("Wren_NeedsPair", "Wren_Thanks"));
        GameHost.Command("wait 3");
        GameHost.Command("click Nav_Up");
        // A two-plant request uses the numbered slots and the plural Button_UseItems instead of
        // ItemSlot and Button_UseItem.
        GameHost.Command("drag ItemWrapper_Foxglove ItemsRequiredSlot1");
        GameHost.Command("drag ItemWrapper_Mandrake ItemsRequiredSlot2");

        string used = GameHost.Command("click Button_UseItems") + GameHost.Command("wait 2");
        Assert.Contains("All items are correct", used);
        Assert.Contains("Foxglove... my mother used it.", used);
        Assert.True(PlayerData.currentSave.GetSavedItem("Mandrake").identified);
        Assert.Equal("Shelf_1", Location("Foxglove"));
    }

    [Fact]
    public void TheAddToSlotKeyPutsTheHoveredPlantInTheRequiredSlot()
    {
        OpenShop();
        GameHost.Command("wait 10");
        GameHost.Command("click Nav_Up");
        // The mouse is moved over Foxglove's screen position, so the AddItemToSlot key acts on the
        // hovered plant without any click.
        Mouse.current.position.Set(Camera.main.WorldToScreenPoint(Find("ItemWrapper_Foxglove").transform.position));
        GameHost.Command("key AddItemToSlot");

        Assert.Equal("ItemSlot", Location("Foxglove"));
        Assert.True(Find("Button_UseItem").activeInHierarchy);
    }

    [Fact]
    public void TheNotebookOpensOnTheDeskAndTurnsToItemAndIndexPages()
    {
        OpenShop(visitDone: true);
        // Collecting Foxglove's page before the notebook opens is what makes both plant names
        // show.
        PlayerData.currentSave.OnItemBookPageCollected("Foxglove", GameData.Get<AllItems>("AllItems"));
        GameHost.Command("click ItemWrapper_Notebook");
        GameHost.Command("wait 1");
        Assert.Contains("Mandrake\n", Texts("Text_ItemName"));
        Assert.Contains("Foxglove\n", Texts("Text_ItemName"));

        GameHost.Command("click Button_Index");
        GameHost.Command("wait 3");
        Assert.Contains("Heart", Texts("Text_Title"));
        // Unity appends "(Clone)" to instantiated objects, so this name targets an index line
        // spawned when the index page was built.
        GameHost.Command("click IndexLine(Clone)");
        GameHost.Command("wait 3");
        Assert.Contains("A tincture slows a racing <u>heart</u>.", Texts("Text_Description"));

        GameHost.Command("click Button_PageLeft");
        GameHost.Command("wait 3");
        Assert.Contains("bookClose", GameHost.Command("click Button_PageLeftClose"));
        // The notebook's current page is kept in the save after the book closes.
        Assert.Equal(1, PlayerData.currentSave.GetCurrentPage("Notebook"));
    }

    [Fact]
    public void TheGemstoneAndCurseBooksShowTheirEntries()
    {
        OpenShop(visitDone: true);
        Assert.Contains("Moonstone", GameHost.Command("click ItemWrapper_GemstoneBook") + GameHost.Command("wait 1"));
        GameHost.Command("click Button_PageRightClose");

        string curses = GameHost.Command("click ItemWrapper_CurseBook") + GameHost.Command("wait 1");
        Assert.Contains("The Hollow Sleep", curses);
        Assert.Contains("The Salt Tongue", curses);
    }

    [Fact]
    public void ExploringTheMapPlaysTheMillsEvent()
    {
        OpenShop(visitDone: true);
        GameHost.Command("click Button_Drawer");
        GameHost.Command("wait 3");
        Assert.True(PlayerData.currentSave.exploreActivated);

        GameHost.Command("click ExploreButton");
        GameHost.Command("wait 1");
        // Explore mode moves the map onto the desk and the notebook into the explore tray;
        // starting a map event brings the notebook back to the desk.
        Assert.True(ModeTracker.ModeIs(Mode.Explore));
        Assert.Equal("Desk", Location("Map_Marshwick"));
        Assert.Equal("ExploreTrayArea", Location("Notebook"));

        Assert.Contains("The mill wheel turns though the stream is dry.", GameHost.Command("click Highlight_Marshwick") + GameHost.Command("wait 2"));
        Assert.True(PlayerData.currentSave.mapEventIsActive);
        Assert.Equal("Desk", Location("Notebook"));

        Assert.Contains("leaveArea", GameHost.Command("click Button_OK"));
        Assert.False(PlayerData.currentSave.mapEventIsActive);
    }

    [Fact]
    public void AMapEventLeftOpenIsShownAgainOnLoad()
    {
        // The save claims an unfinished Marshwick event before the scene loads, so the shop
        // reopens it at once with its OK button.
        string shop = OpenShop(visitDone: true, save =>
        {
            save.mapEventIsActive = true;
            save.lastMapEventID = "Marshwick";
        }) + GameHost.Command("wait 1");
        Assert.Contains("The mill wheel turns though the stream is dry.", shop);
        Assert.Contains("[Button_OK] OK", GameHost.Command("look"));
    }

    [Fact]
    public void OpeningWrensEnvelopeGivesItsLetter()
    {
        OpenShop(visitDone: true, save =>
        {
            // AddItem then FindItem is what puts the envelope on the desk ready to click.
            save.AddItem("Envelope_Wren");
            save.FindItem("Envelope_Wren");
        });
        Assert.Equal("Desk", Location("Envelope_Wren"));

        // Opening consumes the envelope: its wrapper is gone, it counts as used, and the letter is
        // found and placed on the desk.
        string opened = GameHost.Command("click ItemWrapper_Envelope_Wren") + GameHost.Command("wait 3");
        Assert.Contains("To the keeper of the shop", opened);
        Assert.Contains("The old mill hides more than flour.", opened);
        Assert.Equal("Desk", Location("Letter_Wren"));
        Assert.Null(Find("ItemWrapper_Envelope_Wren"));
        Assert.True(PlayerData.currentSave.ItemHasBeenUsed(GameData.Get<ItemData>("Envelope_Wren")));
        Assert.True(PlayerData.currentSave.ItemHasBeenFound("Letter_Wren"));
    }

    [Fact]
    public void ExploringTheMillRetiresItsClueCardWhichCountsAsUsedWhenTheMapEventExits()
    {
        OpenShop(visitDone: true);
        GameHost.Command("click Button_Drawer");
        GameHost.Command("wait 3");
        GameHost.Command("click ExploreButton");
        GameHost.Command("click Highlight_Marshwick");
        GameHost.Command("wait 2");
        // The clue card is removed and counted as solved as soon as the event starts, but it only
        // counts as used once OK closes the event.
        Assert.Null(Find("ItemWrapper_Clue_Mill"));
        Assert.Equal(1, PlayerData.currentSave.clueCardsSolved);
        Assert.False(PlayerData.currentSave.ItemHasBeenUsed(GameData.Get<ItemData>("Clue_Mill")));

        GameHost.Command("click Button_OK");
        Assert.True(PlayerData.currentSave.ItemHasBeenUsed(GameData.Get<ItemData>("Clue_Mill")));
    }

    [Fact]
    public void WrensBioShowsHerCardAndTheLogOfHerVisits()
    {
        // Meeting Wren is recorded in the save before the scene loads, so the bios already hold
        // her card and her visit log.
        OpenShop(visitDone: true, save => save.EncounterCharacter(GameData.Get<CharacterData>("Wren")));
        string bios = GameHost.Command("click CharacterBiosButton") + GameHost.Command("wait 2");

        Assert.Contains("Gardener", bios);
        Assert.Contains("Tends the churchyard.", bios);
        Assert.Contains("Day 1", bios);
        // The two greeting lines appear in the log joined by a blank line.
        Assert.Contains("Evening. My heart has raced since the storm.\n\nHave you something to slow it?", Texts("Text"));
        GameHost.Command("click Button_BiosBack_Mouse");
        Assert.False(Find("CharacterBios").activeSelf);
    }

    [Fact]
    public void MeetingWrenRevealsTheBiosWhichHoldHerVisitWhileOpen()
    {
        OpenShop();
        // The bios button stays hidden until Wren arrives, and the NewIcon shows only until the
        // bios are first opened.
        Assert.False(Find("CharacterBiosButton").activeSelf);
        GameHost.Command("wait 3");
        Assert.True(Find("CharacterBiosButton").activeSelf);
        Assert.True(Find("NewIcon").activeSelf);

        GameHost.Command("click CharacterBiosButton");
        Assert.False(Find("NewIcon").activeSelf);
        // Her dialogue does not move on while the bios are open, and it resumes once they are
        // closed.
        Assert.DoesNotContain("Have you something to slow it?", GameHost.Command("wait 8"));
        Assert.Contains("Have you something to slow it?", GameHost.Command("click Button_BiosBack_Mouse") + GameHost.Command("wait 1"));
    }
}
