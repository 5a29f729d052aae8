/*
 * Runs the between-days scene: it autosaves, plays music and reveals the continue button after
 * five seconds. The first click starts the path drawing. When the card animation finishes, the
 * button returns after two seconds. The next click transitions back to the main scene, crediting
 * today's clue card and starting a new day if the day had ended.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BrasaVio;

public class EndOfDayHandler : MonoBehaviour
{
    // Set in inspector
    [SerializeField] DaysData allDays;

    [SerializeField] Card3D card3D;
    [SerializeField] DynamicUIButton button_Continue;
    [SerializeField] AnimationGroup continueButtonAnims;    // Fade out after clicked

    bool canClickContinue;

    [SerializeField] PrologueHandler prologueHandler;

    [SerializeField] PathLineDrawing pathLineDrawing;

    [SerializeField] ScreenTransition screenTransition;
    bool pathDone;

    private void OnEnable()
    {
        // Paired with the removals in OnDisable so a disabled handler receives no clicks or
        // animation callbacks.
        button_Continue.AddListener(OnClickContinue);
        card3D.action_OnAnimComplete += OnAnimCompleted;
    }

    private void OnDisable()
    {
        button_Continue.RemoveListener(OnClickContinue);
        card3D.action_OnAnimComplete -= OnAnimCompleted;
    }

    void Start()
    {
        PlayerData.currentSave.currentScene = nameof(Scene_EndOfDay);
        PlayerData.Autosave();

        button_Continue.gameObject.SetActive(false);
        LeanTween.delayedCall(5f, ReadyToContinue);

        // Music

        SoundManager.PlayMusicLoop(SoundManager.Instance.sfx.music_BetweenDays);
    }

    void ReadyToContinue()
    {
        canClickContinue = true;
        button_Continue.gameObject.SetActive(true);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    void OnClickContinue()
    {
        // Blocks clicks while the button is hidden or fading, so a single click cannot trigger
        // both stages.
        if(!canClickContinue)
        {
            return;
        }

        canClickContinue = false;
        continueButtonAnims.AnimateOut(() => { button_Continue.gameObject.SetActive(false); });

        if (pathDone)
        {
            screenTransition.AnimateOut(ContinueToMainScene);

        }
        else
        {
            prologueHandler.AnimateOut();
            pathLineDrawing.StartPath();
        }
    }

    private void ContinueToMainScene()
    {
        // Progress is saved only when the day has ended; otherwise the main scene loads with the
        // save unchanged.
        if(PlayerData.currentSave.dayHasEnded)
        {
            // Clue card
            ClueCardData clueCardFromToday = allDays.GetCurrentDay().clueAtEndOfDay;
            // Skipped if already owned, so the clue card is never added twice.
            if (!PlayerData.currentSave.ItemIsOwned(clueCardFromToday))
            {
                PlayerData.currentSave.AddItem(clueCardFromToday.ID);
                PlayerData.currentSave.FindItem(clueCardFromToday.ID);
            }

            PlayerData.currentSave.NewDay();
            PlayerData.currentSave.currentCameraMode = CameraMode.Desk;
            PlayerData.currentSave.currentScene = nameof(Scene_Main);

            PlayerData.SaveUserData();
            PlayerData.Autosave();
        }
        
        LoadingScreen.LoadScene("Scene_Main");

        SoundManager.StopAllAmbient(1f);
        SoundManager.StopAllMusic(2f);

    }

    void OnAnimCompleted()
    {
        // Switches the next continue click to the scene-transition branch.
        pathDone = true;
        LeanTween.delayedCall(2, ReadyToContinue);
    }

}
