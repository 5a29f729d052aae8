/*
 * Shows the diary entry for the ending the player reached and closes out the game. Start fetches
 * the triggered entry, sets its localized text, hides the continue button and reveals it five
 * seconds later, starts the closing music and awards achievements. The ending path and the save's
 * hint flag choose which achievements are awarded. The continue listener is attached in OnEnable
 * and removed in OnDisable. A click hands GoToSummary to the screen transition, which loads the
 * end-game summary scene.
 */
using TMPro;
using UnityEngine;

public class Diary : MonoBehaviour
{
    [SerializeField] private DiaryEntries diaryEntries;
    [SerializeField] private TextMeshProUGUI text_Diary;
    [SerializeField] private DynamicUIButton button_Continue;
    [SerializeField] private ScreenTransition screenTransition;

    private void OnEnable()
    {
        button_Continue.AddListener(OnClickContinue);
    }

    private void OnDisable()
    {
        button_Continue.RemoveListener(OnClickContinue);
    }
    
    private void Start()
    {
        var diary = diaryEntries.GetTriggeredDiaryEntry();
        
        text_Diary.text = LocalizationHandler.GetLocalizedString(diary.entry);
        
        // Kept hidden until the five-second LeanTween delay below calls ShowContinueButton, so the
        // entry cannot be skipped straight away.
        button_Continue.gameObject.SetActive(false);

        LeanTween.delayedCall(5f, ShowContinueButton);
        
        SoundManager.PlayMusicLoop(SoundManager.Instance.sfx.music_DiarySceneAndBeyond, 1, 1, 0, false);
        // Awarded on every visit; the two path checks below add at most one more, since an entry
        // has a single endingPath.
        AchievementHandler.AwardAchievement(AchievementHandler.achievementID_ThisIsTheEnd);
        
        if (diary.endingPath == EndingPath.BleakStones)
        {
            AchievementHandler.AwardAchievement(AchievementHandler.achievementID_BleakStones);
        }
        if (diary.endingPath == EndingPath.Skull)
        {
            AchievementHandler.AwardAchievement(AchievementHandler.achievementID_SkullOfBlencathra);
        }

        // Given only when the current save never recorded a hint being used.
        if (!PlayerData.currentSave.hasUsedHint)
        {
            AchievementHandler.AwardAchievement(AchievementHandler.achievementID_MasterThaumaturge);
        }
    }

    private void ShowContinueButton()
    {
        button_Continue.gameObject.SetActive(true);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    private void OnClickContinue()
    {
        // Unsubscribed at the first click, so further clicks during the transition cannot start it
        // again.
        button_Continue.RemoveListener(OnClickContinue);
        screenTransition.AnimateOut(GoToSummary);
    }

    private void GoToSummary()
    {
        LoadingScreen.LoadScene("Scene_EndGameSummary");
    }
}
