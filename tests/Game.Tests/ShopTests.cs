/*
 * Checks the shop scene's items, saves and controls: where items start and land, drags between
 * shelf, desk, slots and portal, refused drops, inspection, labels, navigation, the drawer and the
 * magnifier. OpenShop loads the given save, starts the host and loads Scene_Main directly;
 * ReloadFromAutosave writes an autosave, loads it back and rebuilds the scene, so assertions after
 * it test what survived the save round trip. Most checks compare a live Item's currentLocation
 * with the matching SavedItem in PlayerData.currentSave. Pointer helpers place the mouse over an
 * object in screen space before EventSystem clicks it.
 */
using System;
using System.IO;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class ShopTests : GameTest
{
    public ShopTests()
    {
        // Only the static inspect type is cleared per test; each OpenShop replaces the save.
        InspectModeTracker.currentInspectType = null;
    }

    static void OpenShop(PlayerData save)
    {
        // The save is loaded before the host starts; Start's printed output is not used here.
        PlayerData.Load(save);
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 1");
    }

    static void ReloadFromAutosave()
    {
        // After the autosave is written, loading the latest one replaces PlayerData.currentSave
        // and the scene is rebuilt from it.
        PlayerData.Autosave();
        PlayerData.Load(PlayerData.GetLatestAutosave());
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 1");
    }

    /// <summary>
    /// Find returns null for a missing wrapper, so this throws rather than returning null.
    /// </summary>
    static Item ItemOf(string id) => Find("ItemWrapper_" + id).GetComponent<Item>();

    static string Text(string name) => Find(name).GetComponentInChildren<TMP_Text>(true).text;

    /// <summary>
    /// Sets the mouse to the object's screen position from the main camera, so hover-driven UI sees
    /// the pointer on it.
    /// </summary>
    static void PointAt(GameObject go) => Mouse.current.position.Set(Camera.main.WorldToScreenPoint(go.transform.position));

    static void RightClick(GameObject go)
    {
        // The pointer is moved first, then the right click sent, then 1 s waited.
        PointAt(go);
        EventSystem.Click(go, PointerEventData.InputButton.Right);
        GameHost.Command("wait 1");
    }

    [Fact]
    public void OpeningTheShopSavesItsItemsAndGivesTheFirstDaysLetter()
    {
        OpenShop(new PlayerData());

        // On a new save, opening the shop must store the jar on Counter, mark Mandrake found, and
        // place the welcome letter on Desk both live and in the save.
        Assert.Equal("Counter", PlayerData.currentSave.GetSavedItem("Jar_Chamomile").locationID);
        Assert.True(PlayerData.currentSave.ItemHasBeenFound("Mandrake"));
        Assert.Equal("Desk", ItemOf("Letter_Welcome").currentLocation.name);
        Assert.Equal("Desk", PlayerData.currentSave.GetSavedItem("Letter_Welcome").locationID);
    }

    [Fact]
    public void UsedItemsLeaveTheShopAndFoundItemsWithoutAPlaceLandOnTheDesk()
    {
        PlayerData save = new PlayerData();
        // The save is built by hand: a new day, Foxglove added then used, the letter added and
        // found; the used item must have no wrapper, and the letter must be on the desk once,
        // within x -500 to 500.
        save.NewDay();
        save.AddItem("Foxglove");
        save.UseItem("Foxglove");
        save.AddItem("Letter_Welcome");
        save.FindItem("Letter_Welcome");
        OpenShop(save);

        Assert.Null(Find("ItemWrapper_Foxglove"));
        Item letter = ItemOf("Letter_Welcome");
        Assert.Equal("Desk", letter.currentLocation.name);
        Assert.InRange(letter.transform.localPosition.x, -500f, 500f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Item>(), i => i.itemData != null && i.itemData.ID == "Letter_Welcome");
    }

    [Fact]
    public void DraggedItemsMoveBetweenShelfDeskSlotAndPortalAndTheSaveFollows()
    {
        OpenShop(new PlayerData());

        GameHost.Command("drag ItemWrapper_Mandrake Desk");
        SavedItem mandrake = PlayerData.currentSave.GetSavedItem("Mandrake");
        Assert.Equal("Desk", ItemOf("Mandrake").currentLocation.name);
        // A drag records both the new and the previous location, Desk and Shelf_1 here; the saved
        // local x must match the live one to two decimals.
        Assert.Equal(("Desk", "Shelf_1"), (mandrake.locationID, mandrake.prevLocationID));
        Assert.Equal(ItemOf("Mandrake").transform.localPosition.x, mandrake.localPos.x, 2);

        GameHost.Command("drag ItemWrapper_Mandrake Slot_Scales");
        GameHost.Command("drag ItemWrapper_Foxglove Portal");
        // Mandrake must be the slot's currentItem, the saved Foxglove must be at Portal, and a
        // PortalMovement object must exist.
        Assert.Same(ItemOf("Mandrake"), Find("Slot_Scales").GetComponent<ItemSlot>().currentItem);
        Assert.Equal("Slot_Scales", mandrake.locationID);
        Assert.Equal("Portal", PlayerData.currentSave.GetSavedItem("Foxglove").locationID);
        Assert.NotNull(Find("PortalMovement"));
    }

    [Fact]
    public void AnItemDroppedWhereItIsRefusedGoesBackWhereItWas()
    {
        OpenShop(new PlayerData());
        // Mandrake fills Slot_Scales first, so Foxglove's drop there is refused, as is DeskBell's
        // on Nav_Up; each must go back to Shelf_1 and Counter.
        GameHost.Command("drag ItemWrapper_Mandrake Slot_Scales");

        GameHost.Command("drag ItemWrapper_Foxglove Slot_Scales");
        GameHost.Command("drag ItemWrapper_DeskBell Nav_Up");

        Assert.Equal("Shelf_1", ItemOf("Foxglove").currentLocation.name);
        Assert.Same(ItemOf("Mandrake"), Find("Slot_Scales").GetComponent<ItemSlot>().currentItem);
        Assert.Equal("Counter", ItemOf("DeskBell").currentLocation.name);
        Assert.Equal("Counter", PlayerData.currentSave.GetSavedItem("DeskBell").locationID);
    }

    [Fact]
    public void PositionsAndLabelsComeBackAfterAReload()
    {
        OpenShop(new PlayerData());
        GameHost.Command("drag ItemWrapper_Mandrake Desk");
        // The desk position is read before the reload and compared to two decimals after it; the
        // label text is set directly on the save.
        Vector3 onDesk = ItemOf("Mandrake").transform.localPosition;
        PlayerData.currentSave.UpdateLabelText("Jar_Chamomile", "Calm");

        ReloadFromAutosave();

        Assert.Equal("Desk", ItemOf("Mandrake").currentLocation.name);
        Assert.Equal(onDesk.x, ItemOf("Mandrake").transform.localPosition.x, 2);
        Assert.Equal(onDesk.y, ItemOf("Mandrake").transform.localPosition.y, 2);
        Assert.Equal("Calm", Text("SmallLabel_Jar_Chamomile"));
        // After the reload the label editor's input field must show the saved text.
        RightClick(ItemOf("Jar_Chamomile").gameObject);
        GameHost.Command("click Button_EditLabel");
        Assert.Equal("Calm", Find("InputField_Label").GetComponent<TMP_InputField>().text);
    }

    [Fact]
    public void RightClickInspectsTheJarAndEachInspectTypeTellsSomethingElse()
    {
        OpenShop(new PlayerData());
        Item jar = ItemOf("Jar_Chamomile");

        RightClick(jar.gameObject);
        Assert.Equal(Mode.Inspect, ModeTracker.currentMode);
        // While inspected the jar sits under InspectVisuals; after Button_Back it must be back on
        // Counter in Mode.Default.
        Assert.Equal("InspectVisuals", jar.transform.parent.name);
        // Pointing at the jar and a 0.2 s wait come before the first info text; each inspect type
        // click then replaces Text_Info.
        PointAt(jar.gameObject);
        GameHost.Command("wait 0.2");
        Assert.Equal("Dried flower heads, pale as straw.", Text("Text_Info"));
        GameHost.Command("click Type_Smell");
        Assert.Equal("Sweet, like baked apples.", Text("Text_Info"));
        GameHost.Command("click Type_Touch");
        Assert.Equal("Nothing out of the ordinary.", Text("Text_Info"));
        Assert.True(GameData.Get<NamedTrigger>("Trigger_HasInspected").IsSet());

        GameHost.Command("click Button_Back");
        Assert.Equal(Mode.Default, ModeTracker.currentMode);
        Assert.Equal("Counter", jar.currentLocation.name);
    }

    [Fact]
    public void TheLabelEditorSavesColourAndTextAndTheJarShowsThem()
    {
        OpenShop(new PlayerData());
        RightClick(ItemOf("Jar_Chamomile").gameObject);

        GameHost.Command("click Button_EditLabel");
        GameHost.Command("click Tab_Colours");
        GameHost.Command("click Colour_2");
        GameHost.Command("click InputField_Label");
        // The field's text is set directly to "Calm\n"; the saved label is expected as "Calm".
        Find("InputField_Label").GetComponent<TMP_InputField>().text = "Calm\n";
        GameHost.Command("click Button_Back");
        GameHost.Command("click Button_Back");

        SavedLabel label = PlayerData.currentSave.GetSavedItem("Jar_Chamomile").label;
        Assert.Equal(("Calm", "Colour_Rose"), (label.labelText, label.colourID));
        Assert.Equal("Calm", Text("SmallLabel_Jar_Chamomile"));
        // The small label's child Image named "Main" must carry Colour_Rose's colour; Array.Find
        // gives null when no such child exists, and .color then throws.
        Assert.Equal(GameData.Get<LabelColour>("Colour_Rose").color, Array.Find(Find("SmallLabel_Jar_Chamomile").GetComponentsInChildren<UnityEngine.UI.Image>(), i => i.name == "Main").color);
    }

    [Fact]
    public void NavigationSlidesTheShelvesAndTakesTheCameraToTheDesk()
    {
        OpenShop(new PlayerData());
        ShelvingAreaMover shelving = UnityEngine.Object.FindObjectOfType<ShelvingAreaMover>();

        // One RightShoulder press moves the shelving to Left at local x -13.2; Nav_Down then takes
        // the camera to y 140 and desk mode and puts the shelving back at Centre.
        GameHost.Command("key RightShoulder");
        Assert.Equal(ShelvingPosition.Left, shelving.shelvingPosition);
        Assert.Equal(-13.2f, shelving.transform.localPosition.x, 2);

        GameHost.Command("click Nav_Down");
        Assert.Equal(140f, Camera.main.transform.position.y, 1);
        Assert.Equal(CameraMode.Desk, PlayerData.currentSave.currentCameraMode);
        Assert.Equal(ShelvingPosition.Centre, shelving.shelvingPosition);
        Assert.True(GameData.Get<NamedTrigger>("Trigger_UsedNavigation").IsSet());
    }

    [Fact]
    public void TheShelvesStayPutWhileBlockedOrWhileInspecting()
    {
        OpenShop(new PlayerData());
        ShelvingAreaMover shelving = UnityEngine.Object.FindObjectOfType<ShelvingAreaMover>();

        // A move sent while blocked and one sent while inspecting must both leave the shelving at
        // Centre and the navigation trigger unset.
        shelving.AddBlock();
        // The MoveView action is performed directly with the value (1, 0).
        InputManager.controls.Gameplay.MoveView.Perform(new Vector2(1f, 0f));
        shelving.RemoveBlock();
        RightClick(ItemOf("Jar_Chamomile").gameObject);
        InputManager.controls.Gameplay.MoveView.Perform(new Vector2(1f, 0f));

        Assert.Equal(ShelvingPosition.Centre, shelving.shelvingPosition);
        Assert.False(GameData.Get<NamedTrigger>("Trigger_UsedNavigation").IsSet());
    }

    [Fact]
    public void TheDeskDrawerLightsUpWhenOpenedAndKeepsItsItemsAfterAReload()
    {
        OpenShop(new PlayerData());
        Drawer drawer = Find("Drawer_Desk").GetComponent<Drawer>();
        // Darkness is 1 with the drawer closed and 0 once Button_Drawer opens it from the desk
        // view; after the reload the toggle must still be open, darkness 0, and the bell inside.
        Assert.Equal(1f, drawer.GetDarkness());

        GameHost.Command("click Nav_Down");
        GameHost.Command("click Button_Drawer");
        Assert.Equal(0f, drawer.GetDarkness());
        GameHost.Command("drag ItemWrapper_DeskBell Drawer_Desk");

        ReloadFromAutosave();
        Assert.True(Find("DrawerToggleHandler").GetComponent<DrawerToggleHandler>().isOpen);
        Assert.Equal(0f, Find("Drawer_Desk").GetComponent<Drawer>().GetDarkness());
        Assert.Equal("Drawer_Desk", ItemOf("DeskBell").currentLocation.name);
    }

    [Fact]
    public void TheMagnifierFollowsShiftOrTogglesInToggleMode()
    {
        OpenShop(new PlayerData());
        GameObject zoom = Find("ZoomCamera");

        // In the default mode the magnifier is active only while shift is held, checked 0.1 s
        // after press and after release.
        Keyboard.current.shiftKey.Press();
        GameHost.Command("wait 0.1");
        Assert.True(zoom.activeSelf);
        Keyboard.current.shiftKey.Release();
        GameHost.Command("wait 0.1");
        Assert.False(zoom.activeSelf);

        // Setting ZoomSetting to 1 in PlayerPrefs makes it a toggle: one HoldForZoom press turns
        // it on and a downward scroll of -1 turns it off.
        PlayerPrefs.SetInt(PlayerPrefSetting.ZoomSetting.ToString(), 1);
        GameHost.Command("key HoldForZoom");
        Assert.True(zoom.activeSelf);
        Mouse.current.scroll.Set(new Vector2(0f, -1f));
        GameHost.Command("wait 0.1");
        Assert.False(zoom.activeSelf);
    }
}
