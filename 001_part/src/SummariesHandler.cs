/*
 * Drives the summary screen, then the credits, then the next scene. Start either lays out one
 * summary card per character in alternating left and right columns or, if the heart-of-the-shop
 * trigger is set, skips the cards, clears the trigger and autosaves for that ending. When a normal
 * day has ended, it uses the casket item, advances the save to a new day and saves. The continue
 * button appears after 5 s. Its first press transitions to credits, where it reappears after
 * another 5 s. Its second press fades the audio and loads the title menu for the heart ending, or
 * the main scene otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class SummariesHandler : MonoBehaviour
{
    // --- FOR DECIDING END STUFF --- //
    [SerializeField] private ItemData naleanCasket;
    [SerializeField] private DynamicUIButton button_Continue;
    [SerializeField] private ScreenTransition screenTransition;


    // --- DATA --- //
    [SerializeField] private CharacterSummaryData[] summaryData;


    // --- CONTAINERS --- //
    [SerializeField] private RectTransform container_Left;
    [SerializeField] private RectTransform container_Right;


    // --- PREFABS --- //
    [SerializeField] private EndGameSummaryCharacter prefab_CharacterSummary;


    // --- TRIGGERS --- //
    [SerializeField] private NamedTrigger trigger_HeartOfTheShop;


    // --- SCREENS --- //
    [SerializeField] private GameObject summaryStuff;
    [SerializeField] private GameObject creditsStuff;


    // --- PRIVATE VARS --- //
    private bool lastAddedToLeftSide;
    private bool isHeartEnding;
    private bool hasShownCredits;


    // --- UNITY METHODS --- //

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
        summaryStuff.SetActive(true);
        creditsStuff.SetActive(false);
        
        // The trigger is unset only in the later block, so both checks in Start see the same
        // value.
        if(!trigger_HeartOfTheShop.IsSet())
        {
            for (int i = 0; i < summaryData.Length; i++)
            {
                TriggerDependentSummary s = summaryData[i].GetSummary();

                RectTransform parent;

                if (lastAddedToLeftSide)
                {
                    parent = container_Right;
                }
                else
                {
                    parent = container_Left;
                }

                EndGameSummaryCharacter summary = Instantiate(prefab_CharacterSummary, parent);
                summary.SetCharacterSummary(summaryData[i].character, s);

                lastAddedToLeftSide = !lastAddedToLeftSide;
            }
        }

        if (trigger_HeartOfTheShop.IsSet())
        {
            isHeartEnding = true;
            trigger_HeartOfTheShop.UnSet();
            // The save points the next load at the shop view of the main scene, while GoToEpilogue
            // sends this ending to the title menu.
            PlayerData.currentSave.currentCameraMode = CameraMode.Shop;
            PlayerData.currentSave.currentScene = "Scene_Main";
            PlayerData.Autosave();
        }
        else if(PlayerData.currentSave.dayHasEnded) // Prepare for next day
        {
            // At a normal day's end, the casket is marked used and a new day begins. Both user
            // data and the autosave are written.
            PlayerData.currentSave.UseItem(naleanCasket.ID);
            PlayerData.currentSave.NewDay();
            PlayerData.currentSave.currentCameraMode = CameraMode.Shop;
            PlayerData.currentSave.currentScene = "Scene_Main";

            PlayerData.SaveUserData();
            PlayerData.Autosave();
        }

        // The button stays hidden until the 5 s delayed call shows it.
        button_Continue.gameObject.SetActive(false);

        LeanTween.delayedCall(5f, ShowContinueButton);
    }


    #region End game choice methods

    private void ShowContinueButton()
    {
        button_Continue.gameObject.SetActive(true);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    private void OnClickContinue()
    {
        // hasShownCredits makes the button work in two steps: the first press goes to the credits
        // and the second exits.
        if(hasShownCredits)
        {
            ExitScene();
        }
        else
        {
            hasShownCredits = true;

            // The button is hidden during the transition so it can't be pressed twice, and
            // SwitchToCredits schedules it to appear again.
            button_Continue.gameObject.SetActive(false);
            screenTransition.AnimateOut(SwitchToCredits);
        }
    }

    #endregion


    #region Credits

    private void SwitchToCredits()
    {
        screenTransition.AnimateIn();

        summaryStuff.SetActive(false);
        creditsStuff.SetActive(true);

        LeanTween.delayedCall(5f, ShowContinueButton);
    }

    #endregion


    #region Exit scene

    private void ExitScene()
    {
        // Removing the listener stops further presses from restarting the exit while the
        // transition plays.
        button_Continue.RemoveListener(OnClickContinue);

        // Ambient sound fades over 1 s and music over 2 s while the screen transition runs.
        SoundManager.StopAllAmbient(1f);
        SoundManager.StopAllMusic(2f);

        screenTransition.AnimateOut(GoToEpilogue);
    }

    private void GoToEpilogue()
    {
        if (isHeartEnding)
        {
            LoadingScreen.LoadScene("Scene_TitleMenu");
        }
        else
        {
            LoadingScreen.LoadScene("Scene_Main");
        }
    }

    #endregion
}
