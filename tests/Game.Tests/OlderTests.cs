/*
 * Acceptance tests that drive the older screens through GameHost text commands and simulated
 * EventSystem input, then check PlayerData, scene objects and captured console output. Each test
 * begins with Start, which loads a handcrafted save, boots the game, gives the plant book and any
 * named plants, and opens the save's scene; the helpers below then act as the player. Everything
 * returned by Do and Click is appended to one shared log. Dispose scans that log after
 * base.Dispose, so an exception in game code fails the test even when no assertion looked at that
 * output.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Example;
using Example.Scenes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The older screens: lab, magic viewer, grid map, game over, endings, close-up and the story-data viewer.</summary>
[Collection("Engine")]
public class OlderTests : GameTest
{
    /// <summary>
    /// Grows over the whole test with each output Do and Click return; tests read it for messages
    /// that no returned string carries, and Dispose scans it at the end.
    /// </summary>
    readonly StringBuilder log = new StringBuilder();

    /// <summary>Fails the test when the game's code threw while the older screen was up.</summary>
    public override void Dispose()
    {
        // The base teardown runs first; the scan then covers everything appended to the log during
        // the test.
        base.Dispose();
        AssertNoneLogged(log.ToString(), "Exception");
    }

    [Fact]
    public void LabBrewsTheElixirOfItsThreePlants()
    {
        // labHasBeenUnlocked lets Button_Lab be used from Main; Start puts the three named plants
        // on the shelf.
        Start(new PlayerData { currentScene = "Main", labHasBeenUnlocked = true }, "Plant_Henbane", "Plant_Yarrow", "Plant_Bogbean");
        Do("click Button_Lab");
        // Opening the lab is enough to set the visited flag, before anything is brewed.
        Assert.True(PlayerData.instance.labHasBeenVisited);
        Lab lab = Object.FindObjectOfType<Lab>();
        // Dropping Bogbean, Henbane and Yarrow fills slots 0 to 2 in that order, the arrangement
        // this test expects to brew the sleep elixir.
        DropOn(PlantOf("Plant_Bogbean"), lab.plantSlots[0]);
        DropOn(PlantOf("Plant_Henbane"), lab.plantSlots[1]);
        DropOn(PlantOf("Plant_Yarrow"), lab.plantSlots[2]);

        // Joining the click's output with four seconds of waiting catches the brewing message
        // whether it appears at the click or during the wait.
        string shown = Do("click Button_CreateElixir") + Do("wait 4");
        Assert.Contains("Elixir brewed", shown);
        // A successful brew adds the elixir to the save, puts a Plant for it in the scene, marks
        // Henbane identified, empties every slot and clears brewingInProgress.
        Assert.True(PlayerData.instance.PlantIsOwned(GameData.Get<PlantData>("Plant_ElixirOfSleep")));
        Assert.NotNull(PlantOf("Plant_ElixirOfSleep"));
        Assert.True(PlayerData.instance.PlantHasBeenIdentified(GameData.Get<PlantData>("Plant_Henbane").plantID));
        Assert.All(lab.plantSlots, slot => Assert.False(slot.isOccupied));
        Assert.False(lab.brewingInProgress);
    }

    [Fact]
    public void LabWrongRecipeBrewsNothingAndCostsDread()
    {
        // Wolfsbane takes the place Bogbean had in the brewing test, giving a combination the lab
        // rejects.
        Start(new PlayerData { currentScene = "Main", labHasBeenUnlocked = true }, "Plant_Henbane", "Plant_Yarrow", "Plant_Wolfsbane");
        Lab lab = Object.FindObjectOfType<Lab>();
        DropOn(PlantOf("Plant_Henbane"), lab.plantSlots[0]);
        DropOn(PlantOf("Plant_Yarrow"), lab.plantSlots[1]);
        DropOn(PlantOf("Plant_Wolfsbane"), lab.plantSlots[2]);

        string shown = Do("click Button_CreateElixir") + Do("wait 2");
        // A failed brew adds one dread token and, unlike a success, leaves all three plants in
        // their slots.
        Assert.Contains("That was wrong. The dread creeps closer.", shown);
        Assert.Equal(1f, Timer("DreadTimer").currentTokens);
        Assert.False(PlayerData.instance.PlantIsOwned(GameData.Get<PlantData>("Plant_ElixirOfSleep")));
        Assert.True(lab.AllSlotsOccupied());
    }

    [Fact]
    public void MagicViewerRefusesAWrongPlantAndWakesWithTheRightOne()
    {
        Start(new PlayerData { currentScene = "Main" }, "Plant_Henbane", "Plant_Wolfsbane");
        MagicViewer viewer = Object.FindObjectOfType<MagicViewer>();
        Plant henbane = PlantOf("Plant_Henbane");
        // A refused drop leaves the device off, takes the plant back out of the slot so
        // currentSlot is null, and adds one dread token.
        DropOn(henbane, viewer.plantSlot);
        Assert.False(PlayerData.instance.viewingDeviceHasBeenActivated);
        Assert.Null(henbane.currentSlot);
        Assert.Equal(1f, Timer("DreadTimer").currentTokens);

        // The accepted plant is identified, the slot is hidden, the camera effect is enabled and
        // the culling mask switches to camCullingMask_Active.
        DropOn(PlantOf("Plant_Wolfsbane"), viewer.plantSlot);
        Do("wait 2");
        Assert.True(PlayerData.instance.viewingDeviceHasBeenActivated);
        Assert.True(PlayerData.instance.PlantHasBeenIdentified(GameData.Get<PlantData>("Plant_Wolfsbane").plantID));
        Assert.False(viewer.plantSlot.gameObject.activeSelf);
        Assert.True(viewer.cameraEffect.enabled);
        Assert.Equal(viewer.camCullingMask_Active.value, viewer.cam.cullingMask);
        Assert.Equal("activated_idle", viewer.skeletongGraphic.AnimationState.GetCurrent(0).Animation.Name);

        // Below 15 fps the effect switches itself off and the camera's image passes through.
        viewer.cameraEffect.disableIfStruggling = true;
        Engine.Run(1f, 0.25f);
        RenderTexture source = new RenderTexture(4, 4, 0), destination = new RenderTexture(4, 4, 0);
        // OnRenderImage is non-public, so reflection calls it with two 4 by 4 render textures; an
        // updateCount of 1 means the destination was written exactly once.
        typeof(CardAnimEffect).GetMethod("OnRenderImage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(viewer.cameraEffect, new object[] { source, destination });
        Assert.Equal(1u, destination.updateCount);
    }

    [Fact]
    public void GridMapNamesTheSquareUnderThePointerAndShowsItsEvent()
    {
        Start(new PlayerData { currentScene = "Main" });
        Do("click Button_Explore");
        Do("wait 2");
        // The two-second wait lets the switch to Explore finish before the map is used.
        Assert.Equal(Mode.Explore, ModeTracker.currentMode);
        Map map = Object.FindObjectOfType<Map>();
        // The pointer enters the map before the mouse is moved, so the map treats the pointer as
        // over it.
        EventSystem.PointerEnter(map.gameObject);
        PointAt(map, 3, 3);
        Do("wait 0.5");
        Assert.True(map.currentIndicator.activeSelf);
        // Square 3, 3 shows the indicator but has an empty tooltip, so a square can be pointed at
        // without having a name.
        Assert.Equal("", map.mapTooltip.text_Tooltip.text);
        PointAt(map, 16, 9);
        Do("wait 0.5");
        Assert.Equal("The Old Mill", map.mapTooltip.text_Tooltip.text);
        // Square 16, 9 has its centre at (16 + 0.5 - 16) * 33.333336 = 16.666668 from the map's
        // middle on both axes, and that is where the indicator lands.
        Assert.Equal(new Vector3(16.666668f, 16.666668f, 0), map.currentIndicator.transform.localPosition);

        // Clicking opens the event for the square under the pointer: its name, text and sketch
        // show, the save records Q10 as the grid reference and the mode returns to Normal.
        string shown = Do("click Map_Grid") + Do("wait 3");
        Assert.Contains("\"The Old Mill\"  (Text_LocationName)", shown);
        Assert.Contains("The mill wheel turns, though no water runs.", shown);
        MapEvent mapEvent = Object.FindObjectOfType<MapEvent>();
        Assert.Equal("Sketch_Mill", mapEvent.image_Sketch.sprite.name);
        Assert.Equal("Q10", PlayerData.instance.currentGridRef);
        Assert.Equal(Mode.Normal, ModeTracker.currentMode);

        // Leaving hides the event and sets currentGridRef back to an empty string.
        Do("click Button_Leave");
        Do("wait 2");
        Assert.False(mapEvent.gameObject.activeSelf);
        Assert.Equal("", PlayerData.instance.currentGridRef);
    }

    [Fact]
    public void MapEventOptionRefusesAWrongPlantAndIsAnsweredByTheRightOneInItsSlot()
    {
        Start(new PlayerData { currentScene = "Main" }, "Plant_Henbane", "Plant_Bogbean");
        Do("click Button_Explore");
        Do("wait 2");
        Map map = Object.FindObjectOfType<Map>();
        PointAt(map, 16, 9);
        Do("click Map_Grid");
        Do("wait 3");
        MapEvent mapEvent = Object.FindObjectOfType<MapEvent>();

        Plant henbane = PlantOf("Plant_Henbane");
        // DropOn returns nothing, so the refusal message is looked for in the shared log, which
        // its wait appended to.
        DropOn(henbane, mapEvent.plantSlot);
        Assert.Contains("This place calls for Bogbean, not that.", log.ToString());
        Assert.Null(henbane.currentSlot);
        Assert.Equal(1f, Timer("DreadTimer").currentTokens);
        Assert.DoesNotContain("Q10", PlayerData.instance.areasTickedOff);

        // The right plant ticks Q10 off and identifies Bogbean; Button_Collect then sets
        // pendingRewards to null and removes the identification popup's clone.
        DropOn(PlantOf("Plant_Bogbean"), mapEvent.plantSlot);
        Do("wait 3");
        Assert.Contains("Q10", PlayerData.instance.areasTickedOff);
        Assert.True(PlayerData.instance.PlantHasBeenIdentified(GameData.Get<PlantData>("Plant_Bogbean").plantID));
        Do("click Button_Collect");
        Do("wait 2");
        Assert.Null(PlayerData.instance.pendingRewards);
        Assert.Null(Named("SuccessfulIdentification(Clone)"));
    }

    [Fact]
    public void KeyPuzzleOpensAfterThreeLocksAndLeadsBackToTheShop()
    {
        // A GameOver save without timesFailed set gives the key puzzle; tip index 4 and ten dread
        // tokens are set here so the end of the test can show both reset to 0.
        Start(new PlayerData { currentScene = "GameOver", currentTipIndex = 4, currentDreadTokens = 10 });
        KeyPuzzle puzzle = Object.FindObjectOfType<KeyPuzzle>();
        Do("wait 2");
        // A key whose end differs from the one fitting the lock now shown is wrong; clicking it
        // plays the locked sound and the key count stays at four.
        PuzzleKey wrong = Keys().First(k => KeyEnd(k) != LockEnd(puzzle));
        Assert.Contains("Play sfx: locked", Click(wrong.gameObject) + Do("wait 1"));
        Assert.Equal(4, Keys().Length);
        for (int round = 0; round < 3; round++)
        {
            // The fitting key is looked up again each round because LockEnd reads the lock image
            // shown at that moment.
            PuzzleKey key = Keys().First(k => KeyEnd(k) == LockEnd(puzzle));
            Click(key.gameObject);
            Do("wait 2");
        }

        Do("wait 1");
        // After the third lock, Continue shows, the tip index and dread are 0 and an autosave
        // exists; Continue then goes back to Main.
        Assert.True(Named("Button_Continue").activeSelf);
        Assert.Equal("Rest when the dread is high.", Object.FindObjectOfType<GameOver>().tipText.text);
        Assert.Equal(0, PlayerData.instance.currentTipIndex);
        Assert.Equal(0f, PlayerData.instance.currentDreadTokens);
        Assert.NotNull(PlayerData.GetLatestAutosave());
        Do("click Button_Continue");
        Do("wait 2");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GameOverAfterAnOddFailureGivesTheRingPuzzle()
    {
        // timesFailed 1 gives the ring puzzle in place of the key puzzle.
        Start(new PlayerData { currentScene = "GameOver", timesFailed = 1 });
        Assert.Null(Object.FindObjectOfType<KeyPuzzle>());
        DiscPuzzle discs = Object.FindObjectOfType<DiscPuzzle>();
        // Each ring is clicked until its parent's z rotation, rounded and taken mod 360, reads 0,
        // at most eight times per ring so the loop ends; mod 360 also counts an angle that rounds
        // to 360 as solved.
        foreach (Button ring in discs.GetComponentsInChildren<Button>())
            for (int i = 0; i < 8 && Mathf.RoundToInt(ring.transform.parent.localEulerAngles.z) % 360 != 0; i++)
            {
                Click(ring.gameObject);
                // Half a second lets each turn finish before the angle is read again.
                Do("wait 0.5");
            }
        Do("wait 1");
        Assert.True(Named("Button_Continue").activeSelf);
        // The ring puzzle ends on a different tip from the key puzzle.
        Assert.Equal("Brew with care: a wrong recipe costs dread.", Object.FindObjectOfType<GameOver>().tipText.text);
    }

    [Fact]
    public void MapEndingAsksForPlantsThenOpensTheDiary()
    {
        // Wolfsbane is the plant the single slot accepts; Yarrow and Henbane end up on the shrine.
        Start(new PlayerData { currentScene = "Main" }, "Plant_Henbane", "Plant_Yarrow", "Plant_Wolfsbane");
        Do("click Button_Explore");
        Do("wait 2");
        Map map = Object.FindObjectOfType<Map>();
        PointAt(map, 4, 4);
        string shown = Do("click Map_Grid") + Do("wait 2");
        Assert.Contains("The stone hums louder as you step closer.", shown);
        EndingHandler ending = Object.FindObjectOfType<EndingHandler>();

        // key Click moves past the ending text, hiding the ending panel and showing the
        // single-slot handler.
        Do("key Click");
        Do("wait 1");
        Assert.False(ending.gameObject.activeSelf);
        SingleSlotHandler single = ending.singleSlotHandler;
        Assert.True(single.gameObject.activeSelf);
        DropOn(PlantOf("Plant_Henbane"), single.plantSlot);
        // A wrong plant returns a warning and keeps the single-slot panel open; the right one
        // closes it.
        Assert.Contains("Not that one. Time is pressing.", Do("click Button_SingleSlotOK"));
        Assert.True(single.gameObject.activeSelf);
        DropOn(PlantOf("Plant_Wolfsbane"), single.plantSlot);
        Do("click Button_SingleSlotOK");
        Assert.False(single.gameObject.activeSelf);

        ShrineHandler shrine = ending.shrineHandler;
        // Yarrow in slot 0 and Henbane in slot 1 complete the shrine; Henbane is still available
        // after being refused by the single slot.
        DropOn(PlantOf("Plant_Yarrow"), shrine.plantSlots[0]);
        DropOn(PlantOf("Plant_Henbane"), shrine.plantSlots[1]);
        shown = Do("click Button_ShrineOK") + Do("wait 2");
        Assert.Contains("The humming stops. Marshwick sleeps.", shown);
        Assert.True(PlayerData.instance.PlantHasBeenIdentified(GameData.Get<PlantData>("Plant_Yarrow").plantID));
        // One more key Click leads to the diary scene.
        Do("key Click");
        Do("wait 1");
        Assert.Equal("EndOfGame_Diary", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DiaryPagesLeadToTheEndOfGameAndTheCredits()
    {
        Start(new PlayerData { currentScene = "EndOfGame_Diary" });
        // Each Continue followed by three seconds turns a diary page, and the second one leads to
        // the EndOfGame scene.
        string shown = Do("wait 3");
        Assert.Contains("The shop is quiet tonight.", shown);
        shown = Do("click Button_Continue") + Do("wait 3");
        Assert.Contains("I think my uncle would be proud.", shown);
        Do("click Button_Continue");
        shown = Do("wait 3");
        Assert.Equal("EndOfGame", SceneManager.GetActiveScene().name);
        // Title, ending name and character name are matched in their quoted form in the command
        // output.
        Assert.Contains("\"The Long Sleep\"", shown);
        Assert.Contains("\"Ending I - Moonflower\"", shown);
        Assert.Contains("\"Wren\"", shown);
        Do("click Button_Continue");
        Do("wait 2");
        Assert.True(Named("Credits").activeInHierarchy);
        // global:: names the top-level EndOfGame type; once the credits show, no object of that
        // type remains.
        Assert.Null(Object.FindObjectOfType<global::EndOfGame>());
    }

    [Fact]
    public void EpilogueEndsTheDayWithHandcuffsOrTheCarnivorousPlant()
    {
        Start(new PlayerData { currentScene = "Main" });
        // OnFinalPlantIdentified is called directly, without a drop; Henbane brings the handcuffs,
        // and four seconds later the day index is 1 and Main is active.
        Object.FindObjectOfType<EpilogueHandler>().OnFinalPlantIdentified(GameData.Get<PlantData>("Plant_Henbane"));
        Do("wait 1");
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Handcuffs(Clone)");
        Do("wait 4");
        Assert.Equal(1, PlayerData.instance.currentDayIndex);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        // Snapjaw plays the chomp sound with no handcuffs, and the day index moves on to 2.
        Object.FindObjectOfType<EpilogueHandler>().OnFinalPlantIdentified(GameData.Get<PlantData>("Plant_Snapjaw"));
        string shown = Do("wait 5");
        Assert.Contains("Play sfx: chomp", shown);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Handcuffs(Clone)");
        Assert.Equal(2, PlayerData.instance.currentDayIndex);
    }

    [Fact]
    public void LetterPickedUpOpensInCloseUpAndGoesBack()
    {
        Start(new PlayerData { currentScene = "Main" });
        // Clicking the pickup collects the letter, removes the pickup object and puts a letter in
        // item area 0 of the desk.
        Do("click ItemGet_Letter_Mill");
        Assert.True(PlayerData.instance.ItemIsOwned(GameData.Get<ItemData>("Letter_Mill")));
        Assert.Null(Named("ItemGet_Letter_Mill"));
        Desk desk = Object.FindObjectOfType<Desk>();
        DeskItem letter = desk.GetComponentsInChildren<DeskItem>().First(d => d.itemType == DeskItemType.Letter);
        Assert.Same(desk.itemAreas[0], letter.transform.parent);

        // Inspecting moves the letter under ItemInspect at scale 1.6 and sets the 3D camera depth
        // to 10; going back restores its desk parent and scale 1.
        EventSystem.Click(letter.gameObject);
        Do("wait 1");
        ItemInspect inspect = Object.FindObjectOfType<ItemInspect>();
        Assert.Same(inspect.transform, letter.transform.parent);
        Assert.Equal(1.6f, letter.transform.localScale.x, 3);
        Assert.Equal(10f, inspect.camera_3D.depth);

        Do("click Button_InspectBack");
        Do("wait 1");
        Assert.False(inspect.gameObject.activeSelf);
        Assert.Same(desk.itemAreas[0], letter.transform.parent);
        Assert.Equal(1f, letter.transform.localScale.x, 3);

        // A second letter inspected while the first goes back keeps the contents layer shown.
        Do("click ItemGet_Envelope_Stone");
        // Opening the envelope through the popup and waiting four seconds leaves the stone letter
        // on the desk.
        Do("click DeskItem_Envelope(Clone)");
        Do("click Button_LetterOpen");
        Do("wait 4");
        DeskItem stone = desk.GetComponentsInChildren<DeskItem>().Single(d => d.GetItemID() == GameData.Get<ItemData>("Letter_Stone").itemID);
        // Both clicks run with no engine time between them, so the stone is inspected while the
        // mill letter is still going back.
        EventSystem.Click(letter.gameObject);
        EventSystem.Click(stone.gameObject);
        Do("wait 1");
        Assert.Same(inspect.transform, stone.transform.parent);
        // 1 << layer gives the ContentsPage bit; a non-zero AND means the main camera still draws
        // that layer.
        Assert.NotEqual(0, Camera.main.cullingMask & 1 << LayerMask.NameToLayer("ContentsPage"));

        // Reloading Main shows the pickup stays gone once its letter is owned.
        LoadingScreen.LoadScene("Main");
        Do("wait 1");
        Assert.Null(Named("ItemGet_Letter_Mill"));
    }

    [Fact]
    public void LetterMovedOnTheDeskIsBackAtItsPlaceFromTheAutosave()
    {
        Start(new PlayerData { currentScene = "Main" });
        Do("click ItemGet_Letter_Mill");
        Do("wait 1");
        DeskItem letter = Object.FindObjectsOfType<DeskItem>().First(d => d.itemType == DeskItemType.Letter);
        // The target is 200 px right and 100 px up from the letter's screen position; after the
        // drag the letter must be within 1 px of it.
        Vector2 to = ScreenPos(letter) + new Vector2(200, 100);
        EventSystem.Drag(letter.gameObject, ScreenPos(letter), to);
        Assert.True(Vector2.Distance(to, ScreenPos(letter)) < 1f);
        Vector3 place = letter.transform.localPosition;
        // The moved position is autosaved, then that autosave is loaded back and Main is rebuilt
        // from it.
        PlayerData.Autosave();

        PlayerData.LoadLatestAutosave();
        LoadingScreen.LoadScene("Main");
        Do("wait 1");
        letter = Object.FindObjectsOfType<DeskItem>().Single(d => d.itemType == DeskItemType.Letter);
        Assert.Same(Object.FindObjectOfType<Desk>().itemAreas[0], letter.transform.parent);
        Assert.Equal(place, letter.transform.localPosition);
        // A non-zero place shows the drag really moved the letter, so the equality above compares
        // a saved position and not a default one.
        Assert.NotEqual(Vector3.zero, place);
    }

    [Fact]
    public void EnvelopeOnTheDeskOpensThroughThePopupAndLeavesItsLetter()
    {
        Start(new PlayerData { currentScene = "Main" });
        Do("click ItemGet_Envelope_Stone");
        Desk desk = Object.FindObjectOfType<Desk>();
        Envelope envelope = desk.GetComponentInChildren<Envelope>();
        Do("click DeskItem_Envelope(Clone)");
        // The popup opens on the envelope click; Button_LetterOpen closes it and hides the
        // envelope at once, before the four-second wait.
        Assert.True(desk.letterOpenPopup.gameObject.activeSelf);

        Do("click Button_LetterOpen");
        Assert.False(desk.letterOpenPopup.gameObject.activeSelf);
        Assert.False(envelope.gameObject.activeSelf);
        Do("wait 4");
        // Single throws unless exactly one letter sits in item area 0.
        DeskItem letter = desk.itemAreas[0].GetComponentsInChildren<DeskItem>().Single(d => d.itemType == DeskItemType.Letter);
        Assert.Equal(GameData.Get<ItemData>("Letter_Stone").itemID, letter.GetItemID());
        // The explore timer reads 2 tokens afterwards; the envelope is marked used and is no
        // longer owned, while the stone letter is owned.
        Assert.Equal(2f, desk.exploreTimer.currentTokens);
        Assert.True(PlayerData.instance.ItemHasBeenUsed(GameData.Get<ItemData>("Envelope_Stone")));
        Assert.False(PlayerData.instance.ItemIsOwned(GameData.Get<ItemData>("Envelope_Stone")));
        Assert.True(PlayerData.instance.ItemIsOwned(GameData.Get<ItemData>("Letter_Stone")));
    }

    [Fact]
    public void StoryViewerLaysOutTheDaysAndSwapsAPlant()
    {
        Start(new PlayerData { currentScene = "StoryViewer" });
        // The viewer builds rows from game data; the checks sample a day header, visit text, the
        // starting plant, where a plant is received and a map event.
        string[] texts = Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();
        Assert.Contains("DAY 2", texts);
        Assert.Contains("The first customer knocks before dawn.", texts);
        Assert.Contains("Starting Plant", texts);
        Assert.Contains("plant_henbane - Henbane", texts);
        Assert.Contains("Plant received on Day 1, Visit 1 (Wren)", texts);
        Assert.Contains("Map Event Q10", texts);
        Assert.Contains("The mill wheel turns, though no water runs.", texts);

        // The Snapjaw row is the one whose received label is shown and whose name starts with
        // plant_snapjaw.
        MyEditor_Plant snapjaw = Object.FindObjectsOfType<MyEditor_Plant>().First(p => p.label_PlantReceived.gameObject.activeSelf && p.text_PlantName.text.StartsWith("plant_snapjaw"));
        // Clicking the name opens a plant selector; choosing plant_moonflower renames the row with
        // a /0 suffix, turns its label into a red not-found warning and closes the selector.
        EventSystem.Click(snapjaw.button_PlantName.gameObject);
        Do("wait 0.2");
        MyEditor_Label moonflower = snapjaw.GetComponentsInChildren<MyEditor_Label>().First(l => l.GetComponent<Text>().text == "plant_moonflower");
        EventSystem.Click(moonflower.gameObject);
        Do("wait 0.2");
        Assert.Equal("plant_moonflower - Moonflower/0", snapjaw.text_PlantName.text);
        Assert.Equal("WARNING, plant not found", snapjaw.label_PlantReceived.GetComponent<Text>().text);
        Assert.Equal(Color.red, snapjaw.label_PlantReceived.GetComponent<Text>().color);
        Assert.Null(Object.FindObjectOfType<MyEditor_PlantSelector>());
    }

    [Fact]
    public void StoryViewerWarnsOfAPlantNeededBeforeItIsGiven()
    {
        // The data is loaded here first so that days 0 and 1 of OlderVisits can swap their visits;
        // the visit that gives Snapjaw moves to day 2, and the viewer then flags the plant as
        // received in the future.
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        Day[] days = GameData.Get<AllCharacterVisits>("OlderVisits").days;
        VisitData[] first = days[0].visits;
        days[0].visits = days[1].visits;
        days[1].visits = first;
        // restart: false skips the GameHost.Start inside Start, so the swapped data is what the
        // viewer reads.
        Start(new PlayerData { currentScene = "StoryViewer" }, restart: false);
        MyEditor_Plant snapjaw = Object.FindObjectsOfType<MyEditor_Plant>().First(p => p.label_PlantReceived.gameObject.activeSelf && p.text_PlantName.text.StartsWith("plant_snapjaw"));
        Assert.Equal("WARNING, plant received in the future: Day 2, Visit 1 (Wren)", snapjaw.label_PlantReceived.GetComponent<Text>().text);
    }

    [Fact]
    public void DataValidatorReportsAnItemRequiredBeforeItIsGiven()
    {
        Start(new PlayerData { currentScene = "Scene_Main" });
        log.Clear(); // the shop's own start is checked by the shop's tests; here only the validator's runs count
        DataValidator validator = Object.FindObjectOfType<DataValidator>();
        // Logs captures the console output of one validation run on the unchanged data, as the
        // baseline.
        string before = Logs(validator.ValidateData);

        // A new ItemRequiredEvent for NaleanCasket is put first among Day1_Wren's events, so the
        // casket is required before it is given; validation should report exactly two more WARNING
        // lines.
        ItemRequiredEvent needsCasket = ScriptableObject.CreateInstance<ItemRequiredEvent>();
        needsCasket.item = GameData.Get<ItemData>("NaleanCasket");
        VisitData visit = GameData.Get<VisitData>("Day1_Wren");
        visit.visitEvents = new SequencedEvent[] { needsCasket }.Concat(visit.visitEvents).ToArray();
        string after = Logs(validator.ValidateData);
        Assert.Contains("Item required: Casket\nError: WARNING: You do not have this item yet\nError: WARNING: You do not have this item page yet\n", after);
        Assert.Equal(Warnings(before) + 2, Warnings(after));
    }

    static int Warnings(string logs)
    {
        // Counts lines containing WARNING; the block expected after the change adds two, one for
        // each Error line.
        return logs.Split('\n').Count(line => line.Contains("WARNING"));
    }

    /// <summary>
    /// Starts the game with a save owning the plant book (as every new game does) and the plants (on the first shelf), waits for the
    /// title menu, then loads the save's scene as the older title's Continue does. The story-data viewer, a tool no scene name loads,
    /// is registered as "StoryViewer".
    /// </summary>
    void Start(PlayerData save, params string[] plants)
    {
        Start(save, true, plants);
    }

    void Start(PlayerData save, bool restart, params string[] plants)
    {
        // The save is loaded before GameHost.Start; the book and plants are then added to the same
        // save object.
        PlayerData.Load(save);
        if (restart) GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        // Registering the builder lets LoadScene build the story-data viewer under the name
        // StoryViewer.
        SceneManager.RegisterBuilder("StoryViewer", StoryViewer.Build);
        int book = GameData.Get<ItemData>("PlantBook").itemID;
        save.OnItemCollected(book);
        // The plant book is placed at the origin with 0 as its third argument.
        save.UpdateItemInfo(book, Vector2.zero, 0);
        foreach (string name in plants)
        {
            PlantData plant = GameData.Get<PlantData>(name);
            // Each plant is collected, then placed at y 0 and x = -600 + 150 times the number of
            // plants owned at that moment, so the plants sit 150 apart.
            save.OnPlantCollected(plant.plantID);
            save.UpdatePlantInfo(plant.plantID, 0, new Vector3(-600 + 150 * save.plantsOwned.Count, 0, 0));
        }
        // Eight seconds let the title menu come up before the scene is loaded directly.
        GameHost.Command("wait 8");
        LoadingScreen.LoadScene(save.currentScene);
        Do("wait 1");
        // Fails early if the active scene does not carry the save's scene name.
        Assert.Equal(save.currentScene, SceneManager.GetActiveScene().name);
    }

    static Plant PlantOf(string name)
    {
        // FirstOrDefault gives null when no plant with that data name is in the scene, which the
        // check for the brewed elixir relies on.
        return Object.FindObjectsOfType<Plant>().FirstOrDefault(p => p.plantData.name == name);
    }

    /// <summary>The object of that name in the scene, shown or hidden; null when there is none.</summary>
    static GameObject Named(string name)
    {
        // Passing true includes inactive objects, so hidden objects can be found too.
        Transform found = Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.name == name);
        return found != null ? found.gameObject : null;
    }

    static EventTimer Timer(string name)
    {
        // First throws when no timer has that name.
        return Object.FindObjectsOfType<EventTimer>().First(t => t.name == name);
    }

    /// <summary>The player drags the plant from its shelf onto the slot and lets go there.</summary>
    void DropOn(Plant plant, Component slot)
    {
        // slot.gameObject is passed as the object released on; the half-second wait lets the slot
        // react.
        EventSystem.Drag(plant.gameObject, ScreenPos(plant), ScreenPos(slot), slot.gameObject);
        Do("wait 0.5");
    }

    string Do(string command)
    {
        // Output is both returned and added to log, so the caller and Dispose each see it.
        string output = GameHost.Command(command);
        log.Append(output);
        return output;
    }

    string Click(GameObject go)
    {
        // The click's console output is captured with Logs over half a second of engine time, then
        // added to log like Do's.
        string output = Logs(() => { EventSystem.Click(go); Engine.Run(0.5f); });
        log.Append(output);
        return output;
    }

    static Vector2 ScreenPos(Component c)
    {
        // World-to-screen through the main camera, used as drag start and end points.
        return Camera.main.WorldToScreenPoint(c.transform.position);
    }

    /// <summary>The mouse moves over the centre of a square of the map's 33 x 17 grid (square 16, 9 sits at the map's middle).</summary>
    static void PointAt(Map map, int x, int y)
    {
        const float tile = 33.333336f;
        // Offsets from the centre square are (x + 0.5 - 16) and (y + 0.5 - 9) tiles; square 3, 3
        // gives -12.5 and -5.5 tiles, about -416.7 and -183.3 units, which go to world space and
        // then to screen through the map's camera.
        Vector3 world = map.transform.TransformPoint(new Vector3((x + 0.5f - 16) * tile, (y + 0.5f - 9) * tile, 0));
        Mouse.current.position.Set(map.cam.WorldToScreenPoint(world));
    }

    static PuzzleKey[] Keys()
    {
        return Object.FindObjectsOfType<PuzzleKey>();
    }

    static Sprite KeyEnd(PuzzleKey key)
    {
        // Takes the second Image found; GetComponentsInChildren lists the key's own Image first if
        // it has one.
        return key.GetComponentsInChildren<Image>()[1].sprite;
    }

    /// <summary>The key end that fits the lock shown: the ends and locks are drawn in the same order.</summary>
    static Sprite LockEnd(KeyPuzzle puzzle)
    {
        // Array.IndexOf gives -1 when the shown sprite is not among the locks, and the keyEnds
        // lookup then throws.
        return puzzle.keyEnds[Array.IndexOf(puzzle.locks, puzzle.image_Lock.sprite)];
    }

    static string Logs(Action work)
    {
        // Console output goes to a StringWriter while work runs, and finally restores it even if
        // work throws.
        TextWriter console = Console.Out;
        StringWriter logs = new StringWriter();
        Console.SetOut(logs);
        try { work(); }
        finally { Console.SetOut(console); }
        return logs.ToString();
    }
}
