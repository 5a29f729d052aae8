/*
 * Plays the intro as a series of segments advanced by a continue button. Start hides every segment
 * and shows the first. Each click increments introIndex, and DisplayNext hides the button and
 * detaches its listener. It then animates the previous segment out (whose completion shows the
 * current one) and brings the button back after 3 seconds. When the index passes the last segment,
 * darkness and a screen transition play, and FinishIntro marks the intro as seen and loads the
 * saved scene. With 3 segments, clicks one and two show segments 2 and 3, and click three ends the
 * intro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroHandler : MonoBehaviour
{
    [SerializeField] private ScreenTransition transition;
    [SerializeField] private IntroSegment[] introSegments;
    [SerializeField] private DynamicUIButton button_Continue;
    [SerializeField] private AnimationGroup continueButtonAnims;
    [SerializeField] private AnimationGroup darknessAnims;

    /// <summary>
    /// Holds the index of the segment being shown. Start leaves it at 0, and it is raised only by
    /// the continue click.
    /// </summary>
    private int introIndex;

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
        for(int i=0; i<introSegments.Length; i++)
        {
            introSegments[i].gameObject.SetActive(false);
        }
        DisplayNext();

        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
        SoundManager.PlayMainMusic(SoundManager.Instance.sfx.introMusic_Opening);
    }

    private void OnClickContinue()
    {
        introIndex++;
        DisplayNext();
    }

    private void DisplayNext()
    {
        // An index of 0 occurs only on the first call from Start, which shows segment 0 straight
        // away.
        if (introIndex > 0)
        {
            continueButtonAnims.AnimateOut(OnContinueButtonAnimatedOut);
            // The listener is removed so clicks cannot advance twice during the 3-second gap.
            // AddContinueButtonBackIn attaches it again.
            button_Continue.RemoveListener(OnClickContinue);

            if (introIndex >= introSegments.Length)
            {
                darknessAnims.AnimateIn();
                transition.AnimateOut(FinishIntro);
                
                
                // The stinger starts 2 seconds after the ending begins, and it then stops the
                // raven loops 3.9 seconds later.
                LeanTween.delayedCall(2f, PlayStinger);
                return;
            }

            introSegments[introIndex - 1].AnimateOut(AnimateInNext);
            SoundManager.PlaySingle(SoundManager.Instance.sfx.introPaperWhoosh, 1);
            LeanTween.delayedCall(3f, AddContinueButtonBackIn);

            // The raven ambience starts when the last segment is shown; with 3 segments that is
            // when the index reaches 2.
            if (introIndex == introSegments.Length - 1)
            {
                SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.ravens_Intro1, 2f);
                SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.ravens_Intro2, 3f);
            }
        }
        else
        {
            AnimateInNext();
        }
    }

    private void PlayStinger()
    {
        LeanTween.delayedCall(3.9f, StopRavens);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.introStinger, 0.6f);
    }

    private void StopRavens()
    {
        SoundManager.StopAllAmbient(0.1f);
    }

    private void OnContinueButtonAnimatedOut()
    {
        button_Continue.gameObject.SetActive(false);
    }

    private void AddContinueButtonBackIn()
    {
        button_Continue.gameObject.SetActive(true);
        continueButtonAnims.AnimateIn();
        button_Continue.AddListener(OnClickContinue);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    /// <summary>
    /// This runs as the previous segment's exit-animation callback, hiding that segment before the
    /// current one is shown.
    /// </summary>
    private void AnimateInNext()
    {
        if(introIndex > 0)
        {
            introSegments[introIndex - 1].gameObject.SetActive(false);
        }
        introSegments[introIndex].gameObject.SetActive(true);
        introSegments[introIndex].AnimateIn();

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemInspectIn);
    }

    private void FinishIntro()
    {
        PlayerData.currentSave.hasSeenIntro = true;
        LoadingScreen.LoadScene(PlayerData.currentSave.currentScene);
    }
}
