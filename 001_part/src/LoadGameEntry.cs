/*
 * A clickable save entry with four initializers: continue entry for an autosave, one saved day, a
 * numbered slot with its file count, or an empty new-game slot. Entries set to load into the game
 * call PlayerData.Load on click and play the screen transition out. They then load the saved
 * scene, or the intro scene if the intro has not been seen. Other entries open a nested overlay
 * listing that slot's saved days. onClicked fires after either path.
 */
using UnityEngine;
using UnityEngine.Localization;
using TMPro;

public class LoadGameEntry : ButtonClickHandler
{
    [SerializeField] private LocalizedString newGame;
    [SerializeField] private DayOfTheWeek dayOfTheWeekData;
    [SerializeField] private ClearSaveButton button_ClearSave;
    [SerializeField] private MenuOverlayContainer prefab_MenuOverlay;
    [SerializeField] private LoadGameChooseDayMenuModule prefab_LoadGameChooseDay;

    [Header("Localization")]
    [SerializeField] private LocalizedString saveSlotTitle;
    [SerializeField] private LocalizedString file;
    [SerializeField] private LocalizedString files;

    [Header("Text")]
    [SerializeField] private TextMeshProUGUI text_EntryNumber;
    [SerializeField] private TextMeshProUGUI text_Day;
    [SerializeField] private TextMeshProUGUI text_TimeStamp;

    private PlayerData saveData;
    private bool loadsIntoGame;

    public event System.Action onClicked;

    /// <summary>
    /// Joins the current culture's short date and short time forms with " | ".
    /// </summary>
    private string GetDateTimeString(System.DateTime timeStamp)
    {
        return timeStamp.ToShortDateString() + " | " + timeStamp.ToShortTimeString();
    }

    public void InitContinue(PlayerData save)
    {
        loadsIntoGame = true;
        saveData = save;

        // The day text lookup gets the index plus one while GetDay gets the raw index, so day
        // index 0 is shown with GetDayText(1) and GetDay(0).
        text_Day.text = dayOfTheWeekData.GetDayText(save.currentDayIndex + 1) + " | " + dayOfTheWeekData.GetDay(save.currentDayIndex) + " | " + GetDateTimeString(save.timeStamp);
    }

    public void Init(PlayerData save, bool _loadsIntoGame)//When viewing the entries from a single day
    {
        loadsIntoGame = _loadsIntoGame;
        saveData = save;

        text_EntryNumber.gameObject.SetActive(false);
        text_Day.text = dayOfTheWeekData.GetDayText(save.currentDayIndex + 1) + " | " + dayOfTheWeekData.GetDay(save.currentDayIndex);
        text_TimeStamp.text = GetDateTimeString(save.timeStamp);

        if(button_ClearSave != null)
        {
            button_ClearSave.Init(saveData.slotID);
        }
    }

    public void Init(int i, PlayerData save, bool _loadsIntoGame)
    {
        loadsIntoGame = _loadsIntoGame;
        saveData = save;

        // i indexes the numerals table directly, so it must be a valid index there.
        text_EntryNumber.text = Numerals.numeralList[i];
        // The plural label is used only above one. numberOfSaves 1 gives "1 " plus the singular
        // text and 3 gives "3 " plus the plural; 0 also takes the singular.
        text_Day.text = save.numberOfSaves.ToString() + " " + (save.numberOfSaves > 1 ? LocalizationHandler.GetLocalizedString(this.files) : LocalizationHandler.GetLocalizedString(this.file));
        text_TimeStamp.text = GetDateTimeString(save.timeStamp);

        if(button_ClearSave != null)
        {
            button_ClearSave.Init(saveData.slotID);
        }
    }

    public void Init(int i)
    {
        loadsIntoGame = true;

        // An empty slot gets a new PlayerData holding only the slot number, which OnClick then
        // passes to PlayerData.Load.
        saveData = new PlayerData();
        saveData.slotID = i;

        text_EntryNumber.text = Numerals.numeralList[i];
        text_Day.text = LocalizationHandler.GetLocalizedString(newGame);
        text_TimeStamp.text = "";

        if(button_ClearSave != null)
        {
            button_ClearSave.gameObject.SetActive(false);
        }
    }

    protected override void OnClick()
    {
        if(loadsIntoGame)
        {
            PlayerData.Load(saveData);
            // The scene change waits for the ScreenTransition found in the scene to finish
            // animating out and call OnAnimatedOut.
            FindObjectOfType<ScreenTransition>().AnimateOut(OnAnimatedOut);
        }
        else
        {
            MenuOverlayContainer container = Instantiate(prefab_MenuOverlay);
            LoadGameChooseDayMenuModule chooseDayModule = container.LoadModule(prefab_LoadGameChooseDay, saveSlotTitle, 1800f) as LoadGameChooseDayMenuModule;
            chooseDayModule.Init(saveData.slotID);
        }

        this.onClicked?.Invoke();
    }

    private void OnAnimatedOut()
    {
        if(PlayerData.currentSave.hasSeenIntro)
        {
            LoadingScreen.LoadScene(PlayerData.currentSave.currentScene);
        }
        else
        {
            LoadingScreen.LoadScene("Scene_Intro");
        }
    }
}
