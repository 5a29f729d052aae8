/*
 * Ends the current day on click. If the day's required end-of-day triggers are not set, narration
 * explains why and nothing else happens. An ending whose triggers are set takes over instead of
 * ending the day. Otherwise the day is marked ended, ambient sound and music fade, and the screen
 * transitions to the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndDayButton : ButtonClickHandler
{
    // Set in inspector
    [SerializeField] DaysData allVisits;

    [SerializeField] EndingHandler endingHandler;
    [SerializeField] EventWithTriggers[] eventsToTriggerOnEndingDay;

    [SerializeField] ScreenTransition screenTransition;


    protected override void OnClick()
    {
        EndDay();
    }

    public void EndDay()
    {
        // Use the latest day index, if nothing has triggered a jump yet
        Day currentDay = allVisits.GetCurrentDay();

        // Check end of day triggers
        if (currentDay.requiredTriggersToEndDay != null)
        {
            if (!PlayerData.currentSave.TriggersSet(currentDay.requiredTriggersToEndDay))
            {
                NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(currentDay.narration_CantEndDay), false);
                return;
            }
        }

        // Check ending triggers
        for (int i = eventsToTriggerOnEndingDay.Length - 1; i >= 0; i--)
        {
            // Scanned from the last entry backwards, so when several endings qualify the one
            // latest in the array wins.
            if (PlayerData.currentSave.TriggersSet(eventsToTriggerOnEndingDay[i].requiredTriggers))
            {
                endingHandler.HandleEnding(eventsToTriggerOnEndingDay[i].eventData);

                // Prevents further progress while ending is running
                return;
            }
        }

        PlayerData.currentSave.dayHasEnded = true;
        SoundManager.StopAllAmbient(1f);
        SoundManager.StopAllMusic(2f);

        screenTransition.AnimateOut(LoadNextScene);
    }

    void LoadNextScene()
    {
        // A current day index of 18 or more loads the title menu instead of the end-of-day scene.
        if(PlayerData.currentSave.currentDayIndex >= 18)
        {
            LoadingScreen.LoadScene("Scene_TitleMenu");
        }
        else
        {
            LoadingScreen.LoadScene("Scene_EndOfDay");
        }
    }
}
