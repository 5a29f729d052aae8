/*
 * Shows one puzzle on the game-over screen. Once OnCompleted runs, it reveals the continue button,
 * end text and a rotating tip, resets progress fields and autosaves. Continuing, by button click
 * or the Submit input action, only works after OnCompleted, and it fades out before loading the
 * Main scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using NormeRio.Localization;
using System;

public class GameOver : MonoBehaviour
{
    public DiscPuzzle[] discPuzzles;
    public KeyPuzzle keyPuzzle;
    public EntryAnimBase fadeAnim;
    public SwitchableButton btnContinue;
    public GameObject endText;
    public GameObject tipTextObj;
    public TextMeshProUGUI tipText;

    private bool canClick;

    public PlayerInput playerInput;
    private InputAction submitAction;

    private void OnEnable()
    {
        btnContinue.button.onClick.AddListener(OnClickContinue);
        // The Submit action is looked up once and cached, so later enables reuse it and OnDisable
        // unsubscribes from the same instance.
        if (submitAction == null)
        {
            submitAction = playerInput.actions["Submit"];
        }
        submitAction.performed += OnSubmit;
    }

    private void OnDisable()
    {
        submitAction.performed -= OnSubmit;
        btnContinue.button.onClick.RemoveListener(OnClickContinue);
    }

    private string[] tipPhrases = new string[]
    {
        "tip1",
        "tip2",
        "tip3",
        "tip4",
        "tip5"
    };

    void Start()
    {
        btnContinue.gameObject.SetActive(false);
        endText.SetActive(false);
        tipTextObj.SetActive(false);

        keyPuzzle.gameObject.SetActive(false);
        for (int i = 0; i < discPuzzles.Length; i++)
        {
            discPuzzles[i].gameObject.SetActive(false);
        }
        // Even failure counts show the key puzzle; odd counts show one disc puzzle at random,
        // since integer Range excludes the upper bound and so yields a valid index.
        if (PlayerData.instance.timesFailed % 2 == 0)
        {
            keyPuzzle.gameObject.SetActive(true);
        }
        else
        {
            discPuzzles[UnityEngine.Random.Range(0, discPuzzles.Length)].gameObject.SetActive(true);
        }
    }

    public void OnCompleted()
    {
        canClick = true;
        btnContinue.gameObject.SetActive(true);
        endText.SetActive(true);
        tipText.text = LocalizationService.GetPhraseTranslation(tipPhrases[PlayerData.instance.currentTipIndex]);
        tipTextObj.SetActive(true);
        PlayerData.instance.currentDreadTokens = 0;
        PlayerData.instance.currentScene = "Main";
        // Tips cycle: at index 4 the fifth tip is shown, the index becomes 5, equals the array
        // length and wraps to 0.
        PlayerData.instance.currentTipIndex += 1;
        if (PlayerData.instance.currentTipIndex >= tipPhrases.Length)
        {
            PlayerData.instance.currentTipIndex = 0;
        }
        PlayerData.Autosave();
        SteamAchievements.AwardAchievement("BackFromTheBrink");
    }

    private void OnSubmit(InputAction.CallbackContext obj)
    {
        OnClickContinue();
    }

    void OnClickContinue()
    {
        if (canClick)
        {
            // Cleared before fading so a repeated click or submit cannot start the fade twice.
            canClick = false;
            fadeAnim.gameObject.SetActive(true);
            fadeAnim.AnimateOut(Continue);
        }
    }

    void Continue()
    {
        LoadingScreen.LoadScene("Main");
    }
}
