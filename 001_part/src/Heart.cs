/*
 * Plays a heartbeat sound every second from scene start, awards an achievement, and after fifteen
 * seconds transitions to the diary scene.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    [SerializeField]
    ScreenTransition screenTransition;

    int tweenId = -1;

    private void Start()
    {
        PlayBeat();
        LeanTween.delayedCall(15f, ()=> GoToEnd());
        AchievementHandler.AwardAchievement(AchievementHandler.achievementID_HeartOfTheShop);
    }

    private void PlayBeat()
    {
        SoundManager.PlayRandom(SoundManager.Instance.sfx.heartBeats, 1f);

        // Each beat schedules the next; tweenId keeps only the latest so LoadDiary can cancel the
        // chain before leaving.
        tweenId = LeanTween.delayedCall(1f, () => PlayBeat()).id;
    }

    private void GoToEnd()
    {
        screenTransition.AnimateOut(()=> LoadDiary());
    }

    private void LoadDiary()
    {
        LeanTween.cancel(tweenId);
        LoadingScreen.LoadScene("Scene_Diary");
    }
}
