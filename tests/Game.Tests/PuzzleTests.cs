/*
 * Tests for the shop scene's puzzles and its ambient behaviour, each starting from a fresh save in
 * Scene_Main through Shop. Shop points GAME_DATA_PATH at a new temporary folder named from a GUID,
 * boots GameHost, lets an optional setup edit the save before PlayerData.Load, then loads the
 * scene and waits a second. Tests act through GameHost commands, EventSystem calls and the Input
 * System mouse, and move time on with Engine.Run or Step. They check triggers in
 * PlayerData.currentSave, which objects are active and Spine animation tracks, through helpers
 * that throw when a named object is missing.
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
public class PuzzleTests
{
    static void Shop(Action<PlayerData> setup = null)
    {
        // A new GUID on each call gives every test its own data folder, so nothing one test writes
        // under GAME_DATA_PATH is there for the next.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "puzzle-tests-" + Guid.NewGuid().ToString("N")));
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        PlayerData save = new PlayerData();
        // setup changes the save before Load, so days and triggers set there are in place when the
        // scene starts.
        setup?.Invoke(save);
        PlayerData.Load(save);
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 1");
    }

    static GameObject Find(string name)
    {
        // Includes inactive objects; returns the first match, or throws with the name when there
        // is none.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true)) if (t.name == name) return t.gameObject;
        throw new Exception("no " + name);
    }

    static GameObject Child(Component parent, string name)
    {
        // Same search, limited to the parent and its children.
        foreach (Transform t in parent.GetComponentsInChildren<Transform>(true)) if (t.name == name) return t.gameObject;
        throw new Exception("no " + name);
    }

    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    static GameObject Cat(bool sitting)
    {
        // Reloads the scene up to 40 times, running 0.1 s each time, until the sitting touch
        // area's active state matches the pose asked for; after 40 tries it returns that pose's
        // touch area whatever its state.
        for (int i = 0; i < 40 && Find("TouchArea_Sitting").activeSelf != sitting; i++)
        {
            SceneManager.LoadScene("Scene_Main");
            Engine.Run(0.1f);
        }
        return Find(sitting ? "TouchArea_Sitting" : "TouchArea_Sleeping");
    }

    static string Track(string skeletonOwner, int track)
    {
        // GetCurrent gives null for an empty track, and that null is returned in place of a name.
        Spine.TrackEntry entry = Find(skeletonOwner).GetComponentInChildren<Spine.Unity.SkeletonGraphic>().AnimationState.GetCurrent(track);
        return entry == null ? null : entry.Animation.Name;
    }

    static Vector2 Screen(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    /// <summary>The player grabs the dial by its rim and turns it (anticlockwise for positive degrees) in steps of ten degrees, then lets go.</summary>
    static void Turn(string dial, float degrees)
    {
        GameObject go = Find(dial);
        Vector2 c = Screen(go);
        // Maps an angle in degrees to a point 50 px from the dial's screen centre, with 0 pointing
        // right.
        Func<float, Vector2> at = a => c + 50f * new Vector2(Mathf.Cos(a * Mathf.Deg2Rad), Mathf.Sin(a * Mathf.Deg2Rad));
        Mouse.current.position.Set(at(0));
        EventSystem.BeginDrag(go, at(0));
        // Steps of 10 degrees in the direction of degrees, up to and including its size: Turn 180
        // makes 18 moves from 10 to 180, Turn -160 makes 16 from -10 to -160, each followed by one
        // frame of 1/60 s.
        for (float a = Math.Sign(degrees) * 10; Math.Abs(a) <= Math.Abs(degrees); a += Math.Sign(degrees) * 10)
        {
            Mouse.current.position.Set(at(a));
            EventSystem.DragTo(at(a));
            Engine.Step(1f / 60f);
        }
        // The drag ends at the requested angle even when it is not a multiple of 10.
        EventSystem.EndDrag(null, at(degrees));
        Engine.Run(0.1f);
    }

    static bool IsSet(string trigger) => PlayerData.currentSave.TriggerIsSet(GameData.Get<NamedTrigger>(trigger));

    /// <summary>
    /// Gives the name of the location the item wrapper now sits in, such as Desk or a slot.
    /// </summary>
    static string On(string item) => Find("ItemWrapper_" + item).GetComponent<Item>().currentLocation.name;

    [Fact]
    public void HoverHintsShowInTheTooltipBarAndAsTooltips()
    {
        Shop();
        // Cat(true) makes sure the cat is sitting before the hover; the tooltip bar then shows the
        // cat's hint text.
        EventSystem.PointerEnter(Cat(true));
        Assert.True(Find("TooltipBar").activeSelf);
        Assert.StartsWith("The shop cat. Pet it with <font", Text("Text_Tooltips"));

        EventSystem.PointerEnter(Find("RepeatHintButton"));
        GameObject tooltip = Find("Tooltip(Clone)");
        Assert.Equal("Hear the last hint again", tooltip.GetComponentInChildren<TMP_Text>().text);
        // The repeat-hint button plays its sound even before any hint has been given.
        Assert.Contains("Play sfx: hint", GameHost.Command("click RepeatHintButton"));
        Assert.Equal(0, Find("Narrations").transform.childCount); // no hint given yet: its empty line is not narrated

        EventSystem.PointerExit(Find("RepeatHintButton"));
        // Leaving the button hides the same tooltip object that was shown.
        Assert.False(tooltip.activeSelf);
    }

    [Fact]
    public void LaterDaysNarrateTheDrawerAndNavigationHints()
    {
        // Two NewDay calls move the save past its first day.
        Shop(save => { save.NewDay(); save.NewDay(); });
        Assert.True(Find("DrawerNotification").activeSelf);
        // One second in, the drawer narration shows and the arrow-keys animation does not; 1.6 s
        // later the animation shows along with a navigation narration.
        Engine.Run(1f);
        Assert.Equal("The drawers under the counter hold more stock.", Find("Narrations").GetComponentInChildren<Narration>().text_Narration.text);
        Assert.False(Find("ArrowKeysAnimation").activeSelf);
        Engine.Run(1.6f);
        Assert.True(Find("ArrowKeysAnimation").activeSelf);
        Assert.Contains(Find("Narrations").GetComponentsInChildren<Narration>(), n => n.text_Narration.text.StartsWith("Look around the shop with"));

        // Opening the drawer dismisses its notification.
        GameHost.Command("click Button_Drawer");
        Assert.False(Find("DrawerNotification").activeSelf);
    }

    [Fact]
    public void TooltipBarIsForTheFirstDayAndNavigationHintUntilNavigated()
    {
        // One NewDay plus the used-navigation trigger: hovering shows no tooltip bar, and five
        // seconds bring neither the arrow animation nor any narration.
        Shop(save => { save.NewDay(); save.SetNamedTrigger(GameData.Get<NamedTrigger>("Trigger_UsedNavigation")); });
        EventSystem.PointerEnter(Find("Cat_Counter"));
        Assert.False(Find("TooltipBar").activeSelf);
        GameHost.Command("wait 5");
        Assert.False(Find("ArrowKeysAnimation").activeSelf);
        Assert.Equal(0, Find("Narrations").transform.childCount);
    }

    [Fact]
    public void PettingTheCatMakesItPurrThenSettle()
    {
        Shop();
        // Clicking the sitting cat plays lift_head_purr on track 2, which is empty again a second
        // later.
        EventSystem.Click(Cat(true));
        Assert.Equal("lift_head_purr", Track("Cat_Counter", 2));
        GameHost.Command("wait 1");
        Assert.Null(Track("Cat_Counter", 2));

        // Cat(false) reloads until the cat sleeps; petting then plays sleep_purr on track 2 and
        // leaves sleep on track 0.
        EventSystem.Click(Cat(false));
        Assert.Equal("sleep_purr", Track("Cat_Counter", 2));
        GameHost.Command("wait 1");
        Assert.Null(Track("Cat_Counter", 2));
        Assert.Equal("sleep", Track("Cat_Counter", 0));
    }

    [Fact]
    public void ASittingCatSwatsACursorThatLingers()
    {
        Shop();
        Cat(true);
        // The mouse stays at one screen point: track 2 is empty at 0.9 s, shows the swat by 1.1 s
        // and is clear again two seconds later.
        Mouse.current.position.Set(new Vector2(1360, 570));
        Engine.Run(0.9f);
        Assert.Null(Track("Cat_Counter", 2));
        Engine.Run(0.2f);
        Assert.Equal("sit_swat", Track("Cat_Counter", 2));
        Engine.Run(2f);
        Assert.Null(Track("Cat_Counter", 2));
    }

    [Fact]
    public void TheCatIsHiddenWhileKidnappedAndComesBack()
    {
        Shop();
        // Triggers take effect with no engine time run: kidnapping hides the cat, and its return
        // shows it standing, with the full-screen flash.
        PlayerData.currentSave.SetNamedTrigger(GameData.Get<NamedTrigger>("Trigger_CatKidnapped"));
        Assert.False(Find("Cat").activeSelf);
        PlayerData.currentSave.SetNamedTrigger(GameData.Get<NamedTrigger>("Trigger_CatReturned"));
        Assert.True(Find("Cat").activeSelf);
        Assert.Equal("stand", Track("Cat_Counter", 0));
        Assert.True(Find("FullScreenFlash").activeSelf);

        // After a reload the cat is there but the flash is not shown again.
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 1");
        Assert.True(Find("Cat").activeSelf);
        Assert.False(Find("FullScreenFlash").activeSelf);
    }

    [Fact]
    public void FlippingTheClockTurnsItToItsBackAndIsSaved()
    {
        Shop();
        // The flip is stored in clockShowingFrontFace, so a reload still shows the back.
        GameHost.Command("click Button_FlipClock");
        Assert.False(PlayerData.currentSave.clockShowingFrontFace);
        Assert.True(Find("ClockBack").activeSelf);
        Assert.False(Find("ClockFront").activeSelf);
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 0.5");
        Assert.True(Find("ClockBack").activeSelf);
    }

    [Fact]
    public void AClockSolutionShowsItsMoonAndTogglesItsButtons()
    {
        Shop();
        // The solution prefab sits in a non-public MapEvent field, read by reflection from the
        // shop's MapEvent even if inactive; an entry is made from it under Shop and given the moon
        // solution.
        ClockPuzzleSolutionEntry prefab = (ClockPuzzleSolutionEntry)Example.SceneKit.Field(typeof(MapEvent), "prefab_ClockPuzzleSolution").GetValue(Find("Shop").GetComponentInChildren<MapEvent>(true));
        ClockPuzzleSolutionEvent solution = GameData.Get<ClockPuzzleSolutionEvent>("ClockSolution_Moon");
        ClockPuzzleSolutionEntry entry = UnityEngine.Object.Instantiate(prefab, Find("Shop").transform);
        entry.SetData(solution);
        Engine.Run(0.1f);
        Assert.Same(solution.moonSprite, Child(entry, "Button_Moon").GetComponent<UnityEngine.UI.Image>().sprite);
        GameObject button = Child(entry, "ClockButton_0");
        Assert.Equal("ClockButton_Unselected", button.GetComponent<UnityEngine.UI.Image>().sprite.name);
        // A click turns ClockButton_0 from the unselected to the selected sprite, after which its
        // toggle matches the solution's first value.
        EventSystem.Click(button);
        Assert.Equal("ClockButton_Selected", button.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.True(button.GetComponent<ClockPuzzleButton>().CompareToggle(solution.solution[0]));
    }

    [Fact]
    public void SwingingThePendulumMovesTheHandsOnAndStopsTheTicking()
    {
        Shop();
        GameObject hand3 = Find("Hand3"), pendulum = Find("Pendulum");
        // Before any swing the clock runs on its own, so Hand3 has left 0 after 1.5 s.
        Engine.Run(1.5f);
        Assert.NotEqual(0f, hand3.transform.localEulerAngles.z, 1);
        // Dragging the pendulum 30 px down swings it; two seconds later the cycle index is 1,
        // Hand1 reads 330 (Unity reports -30 degrees as 330) and Hand3 reads 270.
        EventSystem.Drag(pendulum, Screen(pendulum), Screen(pendulum) + new Vector2(0, -30));
        Engine.Run(2f);
        Assert.Equal(1, PlayerData.currentSave.currentClockCycleIndex);
        Assert.Equal(330f, Find("Hand1").transform.localEulerAngles.z, 1);
        Assert.Equal(270f, hand3.transform.localEulerAngles.z, 1);
        Engine.Run(2f);
        // Two more seconds leave Hand3 at 270, so the ticking has stopped.
        Assert.Equal(270f, hand3.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void ThePendulumWrapsPastTheBrokenHour()
    {
        Shop(save => save.currentClockCycleIndex = 9);
        GameObject pendulum = Find("Pendulum");
        // A drag that ends where it began still swings the pendulum, here from cycle 9.
        EventSystem.Drag(pendulum, Screen(pendulum), Screen(pendulum));
        Engine.Run(1.5f);
        // Hand2 is sampled 0.25 s apart and has moved in between, so it is spinning after the
        // first swing.
        float spin = Find("Hand2").transform.localEulerAngles.z;
        Engine.Run(0.25f);
        Assert.NotEqual(spin, Find("Hand2").transform.localEulerAngles.z, 1);
        EventSystem.Drag(pendulum, Screen(pendulum), Screen(pendulum));
        Engine.Run(1.5f);
        // The second swing brings the index back to 0 with Hand2 at 0.
        Assert.Equal(0, PlayerData.currentSave.currentClockCycleIndex);
        Assert.Equal(0f, Find("Hand2").transform.localEulerAngles.z, 1);
    }

    static void Press(int button, int times)
    {
        for (int i = 0; i < times; i++)
        {
            EventSystem.Click(Find("CodeButton_" + button));
            // Each press gets 0.2 s so the button's turn finishes before the next click.
            Engine.Run(0.2f);
        }
    }

    [Fact]
    public void TheRightSymbolsOpenTheSecretDrawer()
    {
        Shop();
        DeskDrawer drawer = Find("SecretDrawer").GetComponent<DeskDrawer>();
        // Two, three and five presses on buttons 0, 1 and 3 leave the drawer shut; one press on
        // button 4 then opens it, saves drawerHasBeenOpened and shows button 4's Complete mark.
        Press(0, 2); Press(1, 3); Press(3, 5);
        Assert.False(drawer.isOpen);
        Press(4, 1);
        Assert.True(drawer.isOpen);
        Assert.True(PlayerData.currentSave.drawerHasBeenOpened);
        Assert.True(Child(Find("CodeButton_4").transform, "Complete").activeSelf);
    }

    [Fact]
    public void SymbolButtonsIgnoreClicksMidTurnAndWrapAround()
    {
        Shop();
        AnimatedButton button = Find("CodeButton_0").GetComponent<AnimatedButton>();
        EventSystem.Click(button.gameObject);
        // The second click comes before any engine time runs, mid-turn, and is ignored, so the
        // value is 1.
        EventSystem.Click(button.gameObject);
        Engine.Run(0.2f);
        Assert.Equal(1, button.GetValue());
        // From 1, five more presses read 0, so the value wraps after six steps.
        Press(0, 5);
        Assert.Equal(0, button.GetValue());
    }

    [Fact]
    public void TokensInPlaceLetTheDeskButtonRevealTheLens()
    {
        Shop();
        GameHost.Command("drag ItemWrapper_Token_Sun Slot_Token_Sun");
        GameHost.Command("drag ItemWrapper_Token_Moon Slot_Token_Moon");
        // The drag commands move each token wrapper into the named slot, and the moon token is
        // then found in its own slot.
        Assert.Equal("Slot_Token_Moon", On("Token_Moon"));
        // With both tokens placed, the desk button sets Trigger_DeskOpened, uses the sun token,
        // hides its slot and shows the viewer; the knobs appear a second later.
        GameHost.Command("click Button_Desk");
        Assert.True(IsSet("Trigger_DeskOpened"));
        Assert.True(PlayerData.currentSave.ItemHasBeenUsed(GameData.Get<ItemData>("Token_Sun")));
        Assert.False(Find("Slot_Token_Sun").activeSelf);
        Assert.True(Find("ThaumicFieldViewer").activeSelf);
        GameHost.Command("wait 1");
        Assert.True(Find("LensKnobs").activeSelf);

        // Turning the lens knob 180 degrees sets largeCircle to 90 and keeps the elements button
        // hidden; turning it back 160, a net 20, brings the button out.
        Turn("Knob_Lens", 180);
        Assert.Equal(90f, Find("largeCircle").transform.localEulerAngles.z, 1);
        Assert.False(Find("Button_LensElements").activeSelf);
        Turn("Knob_Lens", -160);
        Assert.True(Find("Button_LensElements").activeSelf);
        GameHost.Command("click Button_LensElements");
        Assert.Equal(1f, Find("LensElements").GetComponent<CanvasGroup>().alpha, 2);
        // A full turn of the close knob hides the knobs; a second later the desk button is back
        // and the viewer hidden.
        Turn("Knob_Close", 360);
        Assert.False(Find("LensKnobs").activeSelf);
        GameHost.Command("wait 1");
        Assert.True(Find("Button_Desk").activeSelf);
        Assert.False(Find("ThaumicFieldViewer").activeSelf);
    }

    [Fact]
    public void TokensInTheWrongSlotsKeepTheDeskShut()
    {
        Shop();
        GameHost.Command("drag ItemWrapper_Token_Sun Slot_Token_Moon");
        GameHost.Command("drag ItemWrapper_Token_Moon Slot_Token_Sun");
        // With the tokens swapped the mechanism still plays press_button on track 1, but no
        // trigger is set and the sun slot stays.
        EventSystem.Click(Find("Button_Desk"));
        Assert.Equal("press_button", Track("DeskMechanism", 1));
        Assert.False(IsSet("Trigger_DeskOpened"));
        Assert.True(Find("Slot_Token_Sun").activeSelf);
    }

    [Fact]
    public void TheIronKeyOpensTheWindowGrilleAndItsShelf()
    {
        Shop();
        // Before the grille opens, the feather is refused by both its shelf and its slot and stays
        // on the Desk.
        GameHost.Command("drag ItemWrapper_Feather Shelf_Grille");
        Assert.Equal("Desk", On("Feather"));
        GameHost.Command("drag ItemWrapper_Feather Slot_Grille");
        GameHost.Command("wait 1");
        Assert.Equal("Desk", On("Feather"));
        Assert.False(IsSet("Trigger_GrilleOpened"));

        // The key sets Trigger_GrilleOpened at once; a second later the shelf accepts the feather.
        GameHost.Command("drag ItemWrapper_Key_Grille Slot_Grille");
        Assert.True(IsSet("Trigger_GrilleOpened"));
        GameHost.Command("wait 1");
        GameHost.Command("drag ItemWrapper_Feather Shelf_Grille");
        Assert.Equal("Shelf_Grille", On("Feather"));
    }

    [Fact]
    public void WindingUpTheBoxAndTurningItsKeyOpensIt()
    {
        Shop();
        Assert.False(Find("Slot_Box").activeSelf);
        // A full turn of the wheel reveals the key slot; the box key then sets
        // Trigger_CupboardOpened and its shelf shows after 1.5 s.
        Turn("Wheel", 360);
        Assert.True(Find("Slot_Box").activeSelf);
        GameHost.Command("drag ItemWrapper_Key_Box Slot_Box");
        Assert.True(IsSet("Trigger_CupboardOpened"));
        GameHost.Command("wait 1.5");
        Assert.True(Find("Shelf_Box").activeSelf);
        // Closing hides the shelf and brings back the open button.
        GameHost.Command("click Button_BoxDoorClose");
        GameHost.Command("wait 0.5");
        Assert.False(Find("Shelf_Box").activeSelf);
        Assert.True(Find("Button_BoxDoorOpen").activeSelf);
    }

    static void Vault(params int[] on)
    {
        // All clicks happen before one 0.2 s run.
        foreach (int i in on) EventSystem.Click(Find("VaultButton_" + i));
        Engine.Run(0.2f);
    }

    [Fact]
    public void TheRightButtonPatternOpensTheVault()
    {
        Shop();
        GameHost.Command("click Button_EnterVault");
        Assert.False(Find("VaultContents").activeSelf);
        // Buttons 0, 3 and 6 give the locked sound; adding 9 opens the vault and shows its
        // contents.
        Vault(0, 3, 6);
        Assert.Contains("Play sfx: locked", GameHost.Command("click Button_TestVault"));
        Assert.False(IsSet("Trigger_VaultOpened"));
        Vault(9);
        GameHost.Command("click Button_TestVault");
        Assert.True(IsSet("Trigger_VaultOpened"));
        Assert.True(Find("VaultContents").activeSelf);
    }

    [Fact]
    public void TheVaultKeepsItsButtonsWhenLeftAndReentered()
    {
        Shop();
        GameHost.Command("click Button_EnterVault");
        Vault(1, 2);
        // Clicks on 1, 2 and 5 after leaving change nothing: 1 stays on and 5 off, where toggles
        // would have turned 1 off and 5 on.
        GameHost.Command("click Button_ExitVault");
        Vault(1, 2, 5);
        GameHost.Command("click Button_EnterVault");
        Assert.True(Find("VaultButton_1").GetComponent<VaultClockButton>().isOn);
        Assert.False(Find("VaultButton_5").GetComponent<VaultClockButton>().isOn);
    }

    [Fact]
    public void TheScalesTipTowardsTheHeavierPan()
    {
        Shop();
        GameHost.Command("drag ItemWrapper_Weight_Lead Slot_Scales_Left");
        GameHost.Command("drag ItemWrapper_Feather Slot_Scales_Right");
        // Four seconds let the arm settle; the expected values are 10 * 1.1 / 1.2 ≈ 9.17 degrees
        // for the arm and -40 * 1.1 / 1.2 ≈ -36.67 for SupportLeft's y.
        Engine.Run(4f);
        Assert.Equal(10f * 1.1f / 1.2f, Find("Arm").transform.localEulerAngles.z, 1);
        Assert.Equal(-40f * 1.1f / 1.2f, Find("SupportLeft").transform.localPosition.y, 1);
    }

    [Fact]
    public void CirclingTheCompassBringsOutItsNeedle()
    {
        Shop();
        GameObject compass = Find("ItemWrapper_Compass");
        // The drag starts at the compass, then circles screen point (960, 560) at radius 100 in
        // 15-degree steps of one frame each; 90 steps make 1350 degrees, three and three quarter
        // turns.
        Vector2 c = new Vector2(960, 560);
        Mouse.current.position.Set(Screen(compass));
        EventSystem.BeginDrag(compass, Screen(compass));
        for (int i = 0; i < 90; i++)
        {
            Vector2 p = c + 100f * new Vector2(Mathf.Cos(i * 15 * Mathf.Deg2Rad), Mathf.Sin(i * 15 * Mathf.Deg2Rad));
            Mouse.current.position.Set(p);
            EventSystem.DragTo(p);
            Engine.Step(1f / 60f);
        }
        // Released at the centre; half a second later the trigger is set and the needle shows.
        EventSystem.EndDrag(null, c);
        Engine.Run(0.5f);
        Assert.True(IsSet("Trigger_CompassCircled"));
        Assert.True(Find("Needle").activeInHierarchy);
    }

    [Fact]
    public void BothOfferingsOpenTheDoorwayToTheHeart()
    {
        Shop();
        // One offering leaves the trigger unset; the second sets HeartOfTheShop, three seconds
        // bring Scene_HeartOfTheShop with its camera mode, and 16 more reach Scene_Diary.
        GameHost.Command("drag ItemWrapper_Heart_Ember Slot_Heart_1");
        Assert.False(IsSet("HeartOfTheShop"));
        GameHost.Command("drag ItemWrapper_Heart_Root Slot_Heart_2");
        Assert.True(IsSet("HeartOfTheShop"));
        GameHost.Command("wait 3");
        Assert.Equal("Scene_HeartOfTheShop", SceneManager.GetActiveScene().name);
        Assert.Equal(CameraMode.HeartOfTheShop, PlayerData.currentSave.currentCameraMode);
        GameHost.Command("wait 16");
        Assert.Equal("Scene_Diary", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TouchingEveryDotOfALineLaysTheNext()
    {
        Shop();
        // The heart scene is loaded directly and starts with three dots.
        SceneManager.LoadScene("Scene_HeartOfTheShop");
        Engine.Run(1.5f);
        Dot[] dots = Find("Dots").GetComponentsInChildren<Dot>();
        Assert.Equal(3, dots.Length);
        foreach (Dot dot in dots)
        {
            // Holding the pointer on each dot for 0.05 s touches it.
            Mouse.current.position.Set(Screen(dot.gameObject));
            Engine.Run(0.05f);
        }
        // Moving the pointer to the screen origin leaves the dots; a second later there are five
        // and a spiral spawner exists.
        Mouse.current.position.Set(Vector2.zero);
        Engine.Run(1f);
        Assert.Equal(5, Find("Dots").GetComponentsInChildren<Dot>().Length);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<SpiralParticleSpawner>());
    }
}
