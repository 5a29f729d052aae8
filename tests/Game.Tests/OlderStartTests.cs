/*
 * Runs the older game from its title through a new game, exploring, brewing in the lab, opening
 * letters and envelopes, and Continue. Every text the host prints, from Start and from each Do, is
 * appended to one log, and Dispose fails the test when that log holds "Error:" or "Exception".
 * Start loads a save and starts the host up to the title; OpenShop then loads Main through
 * LoadingScreen, and DropOn turns a plant move into an EventSystem drag between screen points.
 * Save state is read from PlayerData.instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The older game from its title: a new game's starting data, the lab mid-brew, two letters in close-up, an opened envelope, Continue.</summary>
[Collection("Engine")]
public class OlderStartTests : GameTest
{
    /// <summary>
    /// Collects the output of every Start and Do in the test; read only in Dispose.
    /// </summary>
    readonly StringBuilder log = new StringBuilder();

    /// <summary>Fails the test when anything printed an error on the way.</summary>
    public override void Dispose()
    {
        // base.Dispose runs first, so the data folder is removed even when the log check then
        // throws and fails the test.
        base.Dispose();
        AssertNoneLogged(log.ToString(), "Error:", "Exception");
    }

    [Fact]
    public void NewGameOpensTheShopWithItsStartingDataAndTheLabViewerAndMapTakeItsPlants()
    {
        NewGame();
        StartingData starting = GameData.Get<StartingData>("OlderStartingData");
        // Each starting plant must sit under a parent named "Shelf_…", and the owned book pages
        // must equal the starting pages' plantIDs in the same order.
        Assert.All(starting.startingPlants, p => Assert.StartsWith("Shelf_", PlantOf(p.name).transform.parent.name));
        Assert.Equal(starting.startingPages.Select(p => p.plantID), PlayerData.instance.bookPagesOwned);
        // Exactly one DeskItem in the desk's first item area must carry the first starting item's
        // ID.
        Assert.Single(Object.FindObjectOfType<Desk>().itemAreas[0].GetComponentsInChildren<DeskItem>(), d => d.GetItemID() == starting.startingItems[0].itemID);

        Do("click PlantBook"); // opens at its one page, Henbane's, beside an empty one
        BookAnim book = Object.FindObjectOfType<BookAnim>();
        Assert.Equal("Henbane", Named("PageTemplate_Left", true).GetComponentInChildren<TMPro.TMP_Text>(true).text);
        // The two book pages must use different texture objects for _MainTex.
        Assert.NotSame(book.page2.material.GetTexture("_MainTex"), book.page1.material.GetTexture("_MainTex"));

        Lab lab = Object.FindObjectOfType<Lab>();
        Assert.False(lab.labButton.activeSelf);
        Do("click Button_Explore");
        Do("wait 2");
        Map map = Object.FindObjectOfType<Map>();
        // The pointer is set to a fixed local point on the map, turned into world space by the
        // map's transform and into screen space by the map's own camera, before Map_Grid is
        // clicked.
        Mouse.current.position.Set(map.cam.WorldToScreenPoint(map.transform.TransformPoint(new Vector3(16.666668f, 16.666668f, 0))));
        Do("click Map_Grid");
        Do("wait 3");
        // Dropping the bogbean on the map event's slot must tick off area Q10, and Collect must
        // then print that the lab is open.
        DropOn("Plant_Bogbean", Object.FindObjectOfType<MapEvent>().plantSlot);
        Do("wait 3");
        Assert.Contains("Q10", PlayerData.instance.areasTickedOff);
        Assert.Contains("The old lab is open again.", Do("click Button_Collect"));

        Do("click Button_Lab");
        DropOn("Plant_Bogbean", lab.plantSlots[0]);
        DropOn("Plant_Henbane", lab.plantSlots[1]);
        DropOn("Plant_Yarrow", lab.plantSlots[2]);
        // Click and wait outputs are joined so "Elixir brewed" can appear during the 4 s wait.
        Assert.Contains("Elixir brewed", Do("click Button_CreateElixir") + Do("wait 4"));
        Plant[] plants = Object.FindObjectsOfType<Plant>();
        // Distinct counts each position once, so two plants on the same spot make the count
        // smaller than plants.Length.
        Assert.Equal(plants.Length, plants.Select(p => p.transform.position).Distinct().Count()); // the elixir takes a free place

        DropOn("Plant_Wolfsbane", Object.FindObjectOfType<MagicViewer>().plantSlot); // the mill's reward
        Do("wait 2");
        Assert.True(PlayerData.instance.viewingDeviceHasBeenActivated);
    }

    [Fact]
    public void PlantPulledOutOfTheLabMidBrewLeavesTheElixirAndTheLabCloses()
    {
        // The save starts in Main with the lab already unlocked, so the lab is reached without the
        // explore steps of the first test.
        Start(new PlayerData { currentScene = "Main", labHasBeenUnlocked = true });
        OpenShop(); // a save not yet started gets the starting plants: Henbane, Yarrow, Bogbean
        Do("click Button_Lab");
        Lab lab = Object.FindObjectOfType<Lab>();
        DropOn("Plant_Bogbean", lab.plantSlots[0]);
        DropOn("Plant_Henbane", lab.plantSlots[1]);
        DropOn("Plant_Yarrow", lab.plantSlots[2]);
        Do("click Button_CreateElixir");
        DropOn("Plant_Bogbean", Named("Shelf_1").transform); // before the brew's "trigger" event, 1.2 s in
        Do("wait 3");
        // The elixir must still be owned after the bogbean was moved out mid-brew, and clicking
        // Button_Lab afterwards must leave the lab not visible.
        Assert.True(PlayerData.instance.PlantIsOwned(GameData.Get<PlantData>("Plant_ElixirOfSleep")));
        Do("click Button_Lab");
        Assert.False(lab.isVisible);
    }

    [Fact]
    public void TwoLettersOpenedOneAfterTheOtherGoBackToTheirOwnPlaces()
    {
        PlayerData save = new PlayerData { currentScene = "Main" };
        Start(save);
        // Both letters are collected into the save at x 300 and -300 before the shop opens, so
        // each desk item has its own saved place.
        save.OnItemCollected(GameData.Get<ItemData>("Letter_Mill").itemID);
        save.UpdateItemInfo(GameData.Get<ItemData>("Letter_Mill").itemID, new Vector2(300, 0), 0);
        save.OnItemCollected(GameData.Get<ItemData>("Letter_Stone").itemID);
        save.UpdateItemInfo(GameData.Get<ItemData>("Letter_Stone").itemID, new Vector2(-300, 0), 0);
        OpenShop();

        Do("click DeskItem_Letter(Clone)");
        Do("click DeskItem_LetterStone(Clone)");
        Do("click Button_InspectBack");
        Do("wait 1");
        // Precision 2 compares the x positions rounded to two decimals.
        Assert.Equal(300f, Named("DeskItem_Letter(Clone)").transform.localPosition.x, 2);
        Assert.Equal(-300f, Named("DeskItem_LetterStone(Clone)").transform.localPosition.x, 2);
    }

    [Fact]
    public void OpenedEnvelopesPickUpStaysGoneAfterAReload()
    {
        Start(new PlayerData { currentScene = "Main" });
        OpenShop();
        // The envelope is picked up and opened and the save autosaved; after loading the latest
        // autosave the pickup object must be absent.
        Do("click ItemGet_Envelope_Stone");
        Do("click DeskItem_Envelope(Clone)");
        Do("click Button_LetterOpen");
        Do("wait 4");
        PlayerData.Autosave();

        PlayerData.LoadLatestAutosave();
        OpenShop();
        Assert.Null(Named("ItemGet_Envelope_Stone"));
    }

    [Fact]
    public void ContinueOnADayZeroSaveOpensTheShop()
    {
        NewGame();
        PlayerData.Autosave();

        // An empty PlayerData is loaded after the autosave and before Continue; the shop must open
        // with 3 plants and without the letter line.
        Start(new PlayerData());
        string shown = Do("wait 5") + Do("click Btn_Continue") + Do("wait 3");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("A letter came with the key to the shop.", shown);
        Assert.Equal(3, Object.FindObjectsOfType<Plant>().Length);
    }

    /// <summary>From the older title: New Game, then the three intro slides, into the shop.</summary>
    void NewGame()
    {
        // New Game is clicked after a 5 s wait; each of the three intro slides gets 6 s before its
        // continue button is clicked.
        Start(new PlayerData());
        Do("wait 5");
        Do("click Btn_NewGame");
        for (int i = 0; i < 3; i++)
        {
            Do("wait 6");
            Do("click Btn_IntroContinue");
        }
        Do("wait 3");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    /// <summary>A new run of the program with this save loaded, up to the title.</summary>
    void Start(PlayerData save)
    {
        PlayerData.Load(save);
        // Start's own output goes into the log too, so errors printed while starting also fail the
        // test.
        log.Append(GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data")));
        // Waits 8 s after starting; callers then act on the title or open the shop.
        Do("wait 8");
    }

    /// <summary>The older shop opened with the save loaded, as the older title's Continue does.</summary>
    void OpenShop()
    {
        LoadingScreen.LoadScene("Main");
        Do("wait 1");
    }

    static Plant PlantOf(string name)
    {
        // First throws when no plant has that data name.
        return Object.FindObjectsOfType<Plant>().First(p => p.plantData.name == name);
    }

    static GameObject Named(string name, bool hidden = false)
    {
        // With hidden false only active objects are searched; returns null when none matches,
        // unlike PlantOf.
        Transform found = Object.FindObjectsOfType<Transform>(hidden).FirstOrDefault(t => t.name == name);
        return found != null ? found.gameObject : null;
    }

    /// <summary>The player drags the plant from where it is onto the slot and lets go there.</summary>
    void DropOn(string plant, Component slot)
    {
        GameObject go = PlantOf(plant).gameObject;
        // Drags from the plant's current screen point to the slot's screen point with the slot as
        // drop target, then waits 0.5 s for the drop.
        EventSystem.Drag(go, Camera.main.WorldToScreenPoint(go.transform.position), Camera.main.WorldToScreenPoint(slot.transform.position), slot.gameObject);
        Do("wait 0.5");
    }

    string Do(string command)
    {
        // Each command's output is logged for Dispose's check before being returned.
        string output = GameHost.Command(command);
        log.Append(output);
        return output;
    }
}
