/*
 * Shows one save in the save list with its day, date and save time, loads it and starts the game
 * when clicked, and deletes its file after confirmation. UpdateDisplay must be called before
 * either button is used, since both handlers read the stored data and intro screen.
 */
using NormeRio.Localization;
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SaveGameSelect : MonoBehaviour
{
	public AllCharacterVisits allVisits;
    public TextMeshProUGUI text_Day;
    public TextMeshProUGUI text_Date;
    public Button btn;
    public Button btn_DeleteSave;
    public GameObject areYouSurePopupPrefab;
    private PlayerData data;
    private IntroScreen introScreen;

    void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so re-enabling does not register
        // them twice.
        btn.onClick.AddListener(OnClick);
        btn_DeleteSave.onClick.AddListener(OnClickDelete);
    }

	void OnDisable()
	{
        DisableButtons();
    }

    public void DisableButtons()
    {
        btn.onClick.RemoveListener(OnClick);
        btn_DeleteSave.onClick.RemoveListener(OnClickDelete);
    }

    public void UpdateDisplay(IntroScreen introScreen, PlayerData playerData)
	{
		this.introScreen = introScreen;
		data = playerData;

		// Saves whose day index lies past the last day get no entry, and returning here keeps the
		// day lookups below in range.
		if (data.currentDayIndex >= allVisits.days.Length)
		{
            Destroy(gameObject);
            return;
        }

        string endOfDayFlag = "";
        if (playerData.currentScene == "EndOfDay")
        {
            endOfDayFlag = " (" + LocalizationService.GetPhraseTranslation("end") + ")";
        }

        text_Day.text = LocalizationService.GetPhraseTranslation("day").Replace("<DayNumber>", allVisits.days[data.currentDayIndex].dayNo.ToString()) + endOfDayFlag + " - " + LocalizationService.GetPhraseTranslation(allVisits.days[data.currentDayIndex].date.ToLower());
        text_Date.text = data.timeStamp.ToString("H:mm:ss - MMMM dd, yyyy");
    }

    private void OnClick()
    {
        PlayerData.Load(data);
        introScreen.StartGame();
    }

    private void OnClickDelete()
    {
        Instantiate(areYouSurePopupPrefab, introScreen.transform).GetComponent<AreYouSurePopup>().Init(LocalizationService.GetPhraseTranslation("day").Replace("<DayNumber>", allVisits.days[data.currentDayIndex].dayNo.ToString()), LocalizationService.GetPhraseTranslation("areyousure_deletesave"), () =>
        {
            DeleteFile();
        });
    }

    private void DeleteFile()
    {
        if (File.Exists(data.filePath))
        {
            File.Delete(data.filePath);
        }

        // Two children means the group holds only this entry and one other child, the title that
        // SaveGameSelector keeps above entries. In that case the whole group is removed, so no
        // empty title is left behind.
        if (transform.parent.childCount == 2)
        {
            Destroy(transform.parent.gameObject);
        }
		else
		{
            Destroy(gameObject);
        }
    }
}
