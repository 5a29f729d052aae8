/*
 * Plays a sequence of intro scenes one at a time, advancing on the continue button or the UI
 * Submit action, then fades out and loads the scene stored in the player data. Awake hides every
 * scene and calls DisplayNext. DisplayNext animates the current scene's children out, activates
 * the next scene, and schedules a sound after 2.4 s and the continue tooltip after 6 s. canClick
 * is false from each advance until ShowTooltip sets it, so input in a scene's first six seconds
 * does nothing. An advance past the last scene runs the fade instead.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
    public GameObject[] introScenes;
    public EntryAnimBase fadeAnim;

    public EntryAnimBase continueTooltipAnim;
    public EntryAnimBase aButtonAnim;
    public AlphaPulser continueTooltipPulse;
    public Button btn_Continue;

    private bool canClick;

    /// <summary>
    /// -1 means no scene is shown yet, so the first DisplayNext skips the hide step and raises the
    /// index to 0.
    /// </summary>
    int currentSceneIndex = -1;

    GamepadMouse controls;

    private void Awake()
    {
        canClick = false;

        continueTooltipAnim.gameObject.SetActive(false);

        // start this off
        for (int i = 0; i < introScenes.Length; i++)
        {
            introScenes[i].SetActive(false);
        }

        DisplayNext();
    }
    private void OnEnable()
    {
        btn_Continue.onClick.AddListener(OnClickContinue);

        if (controls == null)
        {
            controls = new GamepadMouse();
        }

        controls.UI.Submit.performed += OnSubmit;
        controls.UI.Enable();
    }

    private void OnDisable()
    {
        controls.UI.Submit.performed -= OnSubmit;
        controls.UI.Disable();

        btn_Continue.onClick.RemoveListener(OnClickContinue);
    }
    private void OnSubmit(InputAction.CallbackContext obj)
    {
        // Submit is ignored while the settings are open; otherwise the click sound plays even when
        // canClick is still false.
        if (!GlobalReferences.settingsAreEnabled)
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.buttonClick, 0.5f);

            OnClickContinue();
        }
    }

    void DisplayNext()
    {
        canClick = false;
        continueTooltipPulse.StopPulse();
        continueTooltipAnim.AnimateOut(OnTooltipOut);

        // first hide the current scene
        if (currentSceneIndex >= 0)
        {
            EntryAnimBase[] entryAnimBases = introScenes[currentSceneIndex].GetComponentsInChildren<EntryAnimBase>();

            for (int i = 0; i < entryAnimBases.Length; i++)
            {
                entryAnimBases[i].AnimateOut(null);
            }

            var shaderAnimators = introScenes[currentSceneIndex].GetComponentsInChildren<ShaderProgressAnimatorImg>();

            for (int i = 0; i < shaderAnimators.Length; i++)
            {
                shaderAnimators[i].AnimateOut(null);
            }
            SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.introWhoosh, 0.5f, Random.Range(0.8f, 1.2f));
        }

        // With three scenes, index 2 is the last; the fourth advance hides scene 2 and goes to the
        // game without incrementing, so the array is never read past its end.
        if (currentSceneIndex == introScenes.Length - 1)
        {
            GoToGame();
            return;
        }
        currentSceneIndex++;
        introScenes[currentSceneIndex].SetActive(true);


        LeanTween.delayedCall(2.4f, PlayIntroSFX);
        // ShowTooltip is the only place that sets canClick back to true, so it is what re-enables
        // advancing.
        LeanTween.delayedCall(6f, ShowTooltip);
    }

    private void OnTooltipOut()
    {
        continueTooltipAnim.gameObject.SetActive(false);
    }

    private void PlayIntroSFX()
    {
        SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.introAppear, 0.1f, Random.Range(0.8f, 1.2f));
    }

    private void ShowTooltip()
    {
        continueTooltipAnim.gameObject.SetActive(true);
        continueTooltipAnim.AnimateIn(continueTooltipPulse.StartPulse);
        canClick = true;
    }
    private void OnClickContinue()
    {
        if (canClick)
        {
            DisplayNext();
        }
    }


    void GoToGame()
    {
        fadeAnim.gameObject.SetActive(true);
        fadeAnim.AnimateOut(LoadMainScene);
    }
    /// <summary>
    /// Runs only after the fade finishes, and loads whatever scene name PlayerData currently holds.
    /// </summary>
    void LoadMainScene()
    {
        LoadingScreen.LoadScene(PlayerData.instance.currentScene);
    }

}
