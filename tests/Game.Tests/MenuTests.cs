using System;
using System.IO;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The engine, scene manager and PlayerPrefs are static, so xUnit's shared "Engine" collection
/// keeps these tests from running in parallel with other tests in that collection, where they would
/// see each other's objects and settings.
/// </summary>
[Collection("Engine")]
public class MenuTests : GameTest
{
    /// <summary>
    /// The base constructor runs first, so GAME_DATA_PATH already points at this test's empty
    /// folder when NewProcess clears the save.
    /// </summary>
    public MenuTests()
    {
        NewProcess();
    }

    /// <summary>Leaves the statics as a new run of the program finds them.</summary>
    public override void Dispose()
    {
        // Engine.Reset destroys every object and clears PlayerPrefs before NewProcess drops the
        // cached settings, so nothing from the scene can write them back afterwards.
        Engine.Reset();
        NewProcess();
        GlobalReferences.settingsAreEnabled = false;
        // Each value below is the one a fresh run starts with: FullScreenWindow is the screen
        // getter's default and level 0 is QualitySettings' initial level, so tests that toggle
        // them do not change the next test's start.
        ActiveCanvasHandler.SetActiveCanvas(CanvasType.MainGame);
        LocalizationSettings.SelectedLocale = LocalizationSettings.ProjectLocale;
        NormeRio.Localization.LocalizationService.CurrentLocale = NormeRio.Localization.Locale.en;
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        QualitySettings.SetQualityLevel(0, true);
        // Runs last, so GAME_DATA_PATH still names this folder while the lines above write through
        // PlayerPrefs (the screen mode setter calls Save); the folder is then deleted.
        base.Dispose();
    }

    /// <summary>
    /// The game data is read from a "data" folder beside the test binaries, and the wait lets the
    /// title scene run its first frames before any click.
    /// </summary>
    static void StartTitles()
    {
        GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
        GameHost.Command("wait 8");
    }

    /// <summary>A save slot with a day save for each day played and an autosave of the last (or only an autosave).</summary>
    static void PlaySlot(int slot, int days)
    {
        // Writes one day save per day and then an autosave. For example days = 2 saves day 0,
        // advances a day, saves day 1, then autosaves, giving the "3 files" the first test
        // expects; days = 0 skips the loop and leaves only an autosave.
        PlayerData.Load(new PlayerData { slotID = slot, hasSeenIntro = true });
        for (int d = 0; d < days; d++)
        {
            if (d > 0) PlayerData.currentSave.NewDay();
            PlayerData.SaveUserData();
        }
        PlayerData.Autosave();
        // Loading an empty PlayerData afterwards means the title scene starts with no save loaded,
        // as in a new run.
        PlayerData.Load(new PlayerData());
    }

    /// <summary>
    /// Returns the first match, searched under the given root when there is one, since names such
    /// as Text_Day repeat on every row. Unlike GameTest.Find it passes no includeInactive flag, so
    /// under Unity's rules inactive objects are skipped; a closed page or a removed button
    /// therefore counts as absent.
    /// </summary>
    static GameObject Find(string name, GameObject under = null)
    {
        Transform[] all = under != null ? under.GetComponentsInChildren<Transform>() : UnityEngine.Object.FindObjectsOfType<Transform>();
        foreach (Transform t in all)
            if (t.name == name) return t.gameObject;
        return null;
    }

    /// <summary>
    /// A missing object or one without a TMP_Text throws a NullReferenceException, which fails the
    /// test instead of comparing against null.
    /// </summary>
    static string Text(string name, GameObject under) => Find(name, under).GetComponent<TMP_Text>().text;

    /// <summary>
    /// Returns the text of the one-frame wait, so a test can collect what the game showed after
    /// each click, as the slide test does.
    /// </summary>
    static string Click(string name, GameObject under = null)
    {
        EventSystem.Click(Find(name, under));
        return GameHost.Command("wait 1");
    }

    /// <summary>
    /// Without a tab the overlay stays on the page it opens on, which the settings test shows is
    /// Sound.
    /// </summary>
    static GameObject OpenSettings(string tab = null)
    {
        Click("Button_Settings");
        if (tab != null) Click("Tab_" + tab);
        return UnityEngine.Object.FindObjectOfType<SettingsMenuModule>().gameObject;
    }

    static void OpenShop()
    {
        // Called outside a frame, LoadScene builds the scene at once; the wait then runs one frame
        // so the new behaviours get Start and a first Update.
        SceneManager.LoadScene("Scene_Main");
        GameHost.Command("wait 1");
    }

    [Fact]
    public void LoadGameListsTheSlotsAndLoadsAChosenDay()
    {
        PlaySlot(1, 2);
        StartTitles();
        Click("StartGameButton");
        GameObject menu = UnityEngine.Object.FindObjectOfType<LoadGameMenuModule>().gameObject;
        // Entry names count from 1 while slot IDs count from 0, so Entry_Slot2 shows slot 1, which
        // PlaySlot(1, 2) filled with three files, and the empty slot 0 reads "New game".
        Assert.Equal("New game", Text("Text_Day", Find("Entry_Slot1", menu)));
        Assert.Equal("3 files", Text("Text_Day", Find("Entry_Slot2", menu)));
        Assert.StartsWith("Day 2 | Friday | ", Text("Text_Day", Find("Entry_Continue", menu)));

        Click("Entry_Slot2", menu);
        GameObject chooseDay = UnityEngine.Object.FindObjectOfType<LoadGameChooseDayMenuModule>().gameObject;
        Transform days = Find("Days", chooseDay).transform, flourish = GameTest.Find("Flourish").transform;
        Assert.Equal(3, days.childCount);
        // The flourish takes the scale of the row that the pointer selects, even after a row of another size.
        days.GetChild(1).localScale = new Vector3(2f, 2f, 1f);
        EventSystem.PointerEnter(days.GetChild(0).gameObject);
        EventSystem.PointerEnter(days.GetChild(1).gameObject);
        Assert.Same(days.GetChild(1), flourish.parent);
        // With a local scale of one under a row scaled by 2, the flourish's size follows that row
        // through parenting, not through a copied value.
        Assert.Equal(Vector3.one, flourish.localScale);
        Assert.Equal("Day 1 | Thursday", Text("Text_Day", days.GetChild(2).gameObject));
        EventSystem.Click(days.GetChild(2).gameObject);
        GameHost.Command("wait 3");

        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerData.currentSave.slotID);
        // The third row is Day 1, so choosing it loads slot 1 at day index 0 and not its latest
        // day.
        Assert.Equal(0, PlayerData.currentSave.currentDayIndex);
    }

    [Fact]
    public void ClearingASlotAsksThenDeletesItsFilesAndRefreshesTheList()
    {
        PlaySlot(0, 1);
        PlaySlot(2, 1);
        StartTitles();
        Click("StartGameButton");
        GameObject menu = UnityEngine.Object.FindObjectOfType<LoadGameMenuModule>().gameObject;
        // Slot 2 got one day save and an autosave from PlaySlot(2, 1), hence "2 files" on
        // Entry_Slot3.
        Assert.Equal("2 files", Text("Text_Day", Find("Entry_Slot3", menu)));

        Click("Button_ClearSave3", menu);
        Assert.Equal("Delete this slot?", Text("Text_Title", UnityEngine.Object.FindObjectOfType<AreYouSure>().GetComponentInParent<MenuOverlayContainer>().gameObject));
        Click("Button_Yes");

        Assert.Null(PlayerData.GetSlotAutosave(2));
        Assert.Empty(PlayerData.GetSlotDays(2));
        Assert.Single(PlayerData.GetSlotDays(0));
        Assert.Equal("New game", Text("Text_Day", Find("Entry_Slot3", menu)));
        Assert.Null(Find("Button_ClearSave3", menu));
        Assert.Equal("2 files", Text("Text_Day", Find("Entry_Slot1", menu)));
        // While the question is shown the list's canvas group is off, as the "No" test checks;
        // after the answer it must be active again.
        Assert.True(menu.GetComponentInParent<MenuOverlayContainer>().canvasGroupManager.isActive);
    }

    [Fact]
    public void OlderTitleListsSavesDeletesOneAndStartsANewGameThroughTheSlides()
    {
        // Zero days leaves slot 0 with only an autosave, which the older title lists as the single
        // "Game 1" row on day 1.
        PlaySlot(0, 0);
        StartTitles();
        GameHost.Command("wait 5");
        Click("Btn_LoadGame");
        Transform list = Find("Saves").transform;
        Assert.Equal("Game 1", Text("Text_Title", list.GetChild(0).gameObject));
        Assert.Equal("Day 1 - 1st October", Text("Text_Day", list.GetChild(0).gameObject));
        string autosave = PlayerData.GetSlotAutosave(0).filePath;

        Click("Btn_Delete", list.gameObject);
        Assert.Equal("Delete this save?", Text("Text_Body", UnityEngine.Object.FindObjectOfType<AreYouSurePopup>().gameObject));
        Click("Btn_OK");
        Assert.False(File.Exists(autosave));
        Assert.Equal(0, list.childCount);

        Click("Btn_Back");
        string slides = Click("Btn_NewGame");
        // Three slides are each given six seconds and then continued, and every wait's output is
        // appended so the slide texts can be searched afterwards.
        for (int i = 0; i < 3; i++)
        {
            slides += GameHost.Command("wait 6");
            slides += Click("Btn_IntroContinue");
        }
        GameHost.Command("wait 2");

        Assert.Contains("A letter came with the key to the shop.", slides);
        Assert.Contains("I opened the door at dawn.", slides);
        // This flow lands in the scene named "Main", not the "Scene_Main" the newer load menu
        // opens.
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerData.currentSave.slotID);
    }

    [Fact]
    public void SettingsOverlayOpensOnItsTabsAndClosesWithEscape()
    {
        StartTitles();
        GameObject settings = OpenSettings();
        Assert.Equal("Settings", Text("Text_Title", settings.GetComponentInParent<MenuOverlayContainer>().gameObject));
        Assert.True(GlobalReferences.settingsAreEnabled);
        Assert.Equal(CanvasType.Settings, ActiveCanvasHandler.activeCanvas);
        Assert.NotNull(Find("Page_Sound", settings));
        // Only the chosen tab's page exists, so the Visuals page is absent until its tab is
        // clicked.
        Assert.Null(Find("Page_Visuals", settings));

        Click("Tab_Visuals");
        Assert.Null(Find("Page_Sound", settings));
        Assert.NotNull(Find("Page_Visuals", settings));

        GameHost.Command("key SettingsToggle_ESC");
        Assert.Null(UnityEngine.Object.FindObjectOfType<SettingsMenuModule>());
        Assert.False(GlobalReferences.settingsAreEnabled);
    }

    [Fact]
    public void SoundSlidersSaveTheVolumesAndSetTheSoundManager()
    {
        StartTitles();
        GameObject page = Find("Page_Sound", OpenSettings());
        Find("Slider_Music", page).GetComponent<Slider>().value = 40;
        Find("Slider_Sfx", page).GetComponent<Slider>().value = 30;
        GameHost.Command("wait 0.5");

        Assert.Equal("30%", Text("Text_Value", Find("Slider_Sfx", page)));
        Assert.Equal(40, PlayerPrefs.GetInt("MusicVolume", 100));
        Assert.Equal(30, PlayerPrefs.GetInt("SfxVolume", 100));
        // Slider values are percentages: 30 is shown as "30%", stored as 30 under SfxVolume and
        // set as 0.3 on the effects source. The default 100 in GetInt makes an unsaved key fail
        // the check.
        Assert.Equal(0.3f, SoundManager.Instance.efxSource.volume, 3);
    }

    [Fact]
    public void VisualSettingsSwitchFontsQualityWindowAndSpider()
    {
        StartTitles();
        GameObject page = Find("Page_Visuals", OpenSettings("Visuals"));
        Click("Toggle_SimplifiedFonts", page);
        Click("Toggle_Quality", page);
        Click("Toggle_Windowed", page);
        Click("Toggle_Spider", page);

        TMP_Text title = Find("Title").GetComponent<TMP_Text>();
        Assert.Equal("Font_Simplified", title.font.name);
        Assert.Equal(20f, title.lineSpacing);
        // One click on each toggle moves quality from level 0 to 1, shown as "Medium", and turns
        // the window from FullScreenWindow to Windowed with Fullscreen stored as 0.
        Assert.Equal("Medium", Text("Text_Option", Find("Toggle_Quality", page)));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Equal(0, PlayerPrefs.GetInt("Fullscreen", 1));
        Assert.Equal("OFF", Text("Text_Value", Find("Toggle_Spider", page)));
        OpenShop();
        // Spider set to OFF still leaves the cobweb in the shop; only the spider is missing.
        Assert.NotNull(Find("Cobweb"));
        Assert.Null(Find("Spider"));
    }

    [Fact]
    public void ZoomModeChosenInGameplaySettingsMakesTheMagnifierToggle()
    {
        StartTitles();
        GameObject page = Find("Page_Gameplay", OpenSettings("Gameplay"));
        Click("Toggle_Zoom", page);
        Assert.Equal("Press to zoom", Text("Text_Option", Find("Toggle_Zoom", page)));
        // ZoomSetting 1 is the press-to-zoom mode, in which each HoldForZoom press switches the
        // zoom camera, on and then off below.
        Assert.Equal(1, PlayerPrefs.GetInt("ZoomSetting", 0));

        OpenShop();
        GameHost.Command("key HoldForZoom");
        Assert.NotNull(Find("ZoomCamera"));
        GameHost.Command("key HoldForZoom");
        Assert.Null(Find("ZoomCamera"));
    }

    [Fact]
    public void ChoosingFrenchReloadsTheTitleInFrenchAndTheOlderToggleSwitchesPhrases()
    {
        StartTitles();
        Click("Button_French");
        GameHost.Command("wait 2");
        Assert.Equal("La Boutique des Plantes", Find("Title").GetComponent<TMP_Text>().text);
        // The language choice is stored under Locale, which the restart test relies on to bring
        // French back.
        Assert.Equal("fr", PlayerPrefs.GetString("Locale", ""));

        GameHost.Command("wait 5");
        Click("Toggle_fr");
        GameHost.Command("wait 7");
        Assert.Equal("fr", (string)NormeRio.Localization.LocalizationService.CurrentLocale);
        Assert.Equal("Nouvelle partie", Find("Btn_NewGame").GetComponentInChildren<TMP_Text>().text);
    }

    [Fact]
    public void CreditsListEveryRoleAndTheEndOfGameCreditsScroll()
    {
        StartTitles();
        Click("Button_Credits");
        GameObject credits = Find("Credits", UnityEngine.Object.FindObjectOfType<CreditsMenuModule>().gameObject);
        Assert.Equal(4, credits.transform.childCount);
        Assert.Equal("Design", Text("Text_Role", credits.transform.GetChild(0).gameObject));
        CreditName[] names = credits.transform.GetChild(0).GetComponentsInChildren<CreditName>();
        Assert.Equal("Tom Reed", names[1].GetComponent<TMP_Text>().text);
        Assert.StartsWith("CreditDivider", credits.transform.GetChild(2).name);
        Assert.StartsWith("CreditTitle", credits.transform.GetChild(3).name);
        Assert.Equal("Thank you for playing", Text("Text_Role", credits.transform.GetChild(3).gameObject));

        CreditsEndOfGame end = Example.Scenes.Titles_Credits.EndOfGame(Find("TitleMenu"));
        end.gameObject.SetActive(true);
        GameHost.Command("wait 5");
        // The end-of-game list starts inactive; five seconds after it is shown, a value strictly
        // inside 0.1 to 0.9 means it scrolled but had not reached the end.
        float scroll = Find("Scrollbar", end.gameObject).GetComponent<Scrollbar>().value;
        Assert.Equal(4, Find("CreditsList", end.gameObject).transform.childCount);
        Assert.InRange(scroll, 0.1f, 0.9f);
    }

    [Fact]
    public void QuitFromTheShopConfirmsAutosavesAndQuits()
    {
        PlayerData.Load(new PlayerData { hasSeenIntro = true });
        StartTitles();
        OpenShop();
        GameHost.Command("key SettingsToggle_ESC");
        Click("Button_Quit");
        // The autosave exists before the player answers, and the subtitle says so; quitting is
        // only recorded after Yes.
        Assert.NotNull(PlayerData.GetLatestAutosave());
        Assert.Equal("Your progress is saved.", Text("Text_Subtitle", UnityEngine.Object.FindObjectOfType<AreYouSure>().gameObject));
        Assert.False(Application.QuitRequested);
        Click("Button_Yes");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void WishlistLeavesFullscreenAndOpensTheStorePage()
    {
        StartTitles();
        Click("SteamWishlistButton");
        // The screen leaves fullscreen before the store page is opened, and Application.OpenURL
        // records the address for this check.
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.StartsWith("https://store.steampowered.com/app/", Application.LastOpenedURL);
    }

    [Fact]
    public void TitleMenuButtonInTheShopJumpsToTheTitleScene()
    {
        StartTitles();
        OpenShop();
        Click("Button_TitleMenu");
        GameHost.Command("wait 2");
        Assert.Equal(SceneNames.TitleMenu, SceneManager.GetActiveScene().name);
        Assert.Contains(SceneNames.TitleMenu, SceneNames.List);
    }

    [Fact]
    public void AnEmptySlotStartsANewGameThereThroughTheIntro()
    {
        PlayerData.Load(new PlayerData { slotID = 0, hasSeenIntro = true });
        PlayerData.SaveUserData();
        PlayerData.Load(new PlayerData());
        StartTitles();
        Click("StartGameButton");
        GameObject menu = UnityEngine.Object.FindObjectOfType<LoadGameMenuModule>().gameObject;
        // One day save and no autosave give "1 file" and no Continue entry.
        Assert.Equal("1 file", Text("Text_Day", Find("Entry_Slot1", menu)));
        Assert.Null(Find("Entry_Continue", menu));

        Click("Entry_Slot2", menu);
        GameHost.Command("wait 3");
        Assert.Equal("Scene_Intro", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerData.currentSave.slotID);
    }

    [Fact]
    public void AnsweringNoKeepsTheSlotAndGivesTheListBack()
    {
        PlaySlot(0, 1);
        StartTitles();
        Click("StartGameButton");
        GameObject menu = UnityEngine.Object.FindObjectOfType<LoadGameMenuModule>().gameObject;
        Click("Button_ClearSave1", menu);
        // The list is disabled while the question is up and enabled again after No, with both
        // files of slot 0 kept.
        Assert.False(menu.GetComponentInParent<MenuOverlayContainer>().canvasGroupManager.isActive);
        Click("Button_No");

        Assert.NotNull(PlayerData.GetSlotAutosave(0));
        Assert.Equal("2 files", Text("Text_Day", Find("Entry_Slot1", menu)));
        Assert.True(menu.GetComponentInParent<MenuOverlayContainer>().canvasGroupManager.isActive);
    }

    [Fact]
    public void SettingsAndLanguageSurviveARestart()
    {
        StartTitles();
        Find("Slider_Sfx", OpenSettings()).GetComponent<Slider>().value = 30;
        Click("Button_French");
        GameHost.Command("wait 2");

        NewProcess();
        // The selected locale is put back to the project one, so French after the restart can only
        // come from the stored Locale preference.
        LocalizationSettings.SelectedLocale = LocalizationSettings.ProjectLocale;
        StartTitles();
        Assert.Equal(0.3f, SoundManager.Instance.efxSource.volume, 3);
        Assert.Equal("La Boutique des Plantes", Find("Title").GetComponent<TMP_Text>().text);
        Assert.Equal("30%", Text("Text_Value", Find("Slider_Sfx", OpenSettings())));
    }

    [Fact]
    public void OlderContinueGoesStraightToTheLatestAutosavesScene()
    {
        PlaySlot(0, 1);
        // Slot 2 is played last, so its autosave is the latest; Continue must load slot 2 at day
        // index 1, its second day.
        PlaySlot(2, 2);
        StartTitles();
        GameHost.Command("wait 5");
        Click("Btn_Continue");
        GameHost.Command("wait 2");

        Assert.Equal("Scene_Main", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerData.currentSave.slotID);
        Assert.Equal(1, PlayerData.currentSave.currentDayIndex);
    }

    [Fact]
    public void OlderQuitCanBeCancelledAndOtherwiseAutosavesAndQuits()
    {
        StartTitles();
        GameHost.Command("wait 5");
        Click("Btn_Quit");
        Assert.Equal("Quit to the desktop?", Text("Text_Body", UnityEngine.Object.FindObjectOfType<AreYouSurePopup>().gameObject));
        Click("Btn_Cancel");
        Assert.False(Application.QuitRequested);
        // Cancel writes no autosave; the data folder starts empty, so any autosave found would
        // have come from the cancelled quit.
        Assert.Null(PlayerData.GetLatestAutosave());

        Click("Btn_Quit");
        Click("Btn_OK");
        Assert.True(Application.QuitRequested);
        Assert.NotNull(PlayerData.GetLatestAutosave());
    }
}
