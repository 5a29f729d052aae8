/*
 * Shows a confirm-or-cancel dialog. A caller spawns it, then sets its text and confirm callback
 * through one of the Init overloads. The popup then waits for the OK button, the Cancel button or
 * the input system's Cancel action. OK runs the callback and then exits, while either cancel path
 * exits without running it. Exiting plays every entry animation out and deactivates the object
 * once all of them report back.
 */
using System.Collections;
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.Events;

public class AreYouSurePopup : MonoBehaviour
{
    public GameObject powerIcon;
    public TextMeshProUGUI text_Title;
    public TextMeshProUGUI text_Body;

    public Button btn_OK;
    public Button btn_Cancel;

    public EntryAnimBase[] anims;

    private UnityAction onConfirm;

    private bool buttonsEnabled;

    private PlayerInput playerInput;
    private InputAction cancelAction;

    private GameObject buttonToSelectOnExit;

    /// <summary>
    /// Listeners and the Cancel subscription are added here and removed in OnDisable, so a hidden
    /// popup ignores input. buttonsEnabled is reset on every enable so a reused popup responds
    /// again, and the PlayerInput and action lookups are cached across re-enables.
    /// </summary>
    private void OnEnable()
    {
        btn_OK.onClick.AddListener(OnClickOK);
        btn_Cancel.onClick.AddListener(OnClickCancel);

        buttonsEnabled = true;

        if (playerInput == null)
            playerInput = FindObjectOfType<PlayerInput>();
        
        if (cancelAction == null)
            cancelAction = playerInput.actions["Cancel"];
        
        cancelAction.performed += OnCancel;

        buttonToSelectOnExit = EventSystem.current.currentSelectedGameObject;

        StartCoroutine(WaitAndThenSelectDefaultButton());
    }

    private void OnDisable()
    {
        btn_OK.onClick.RemoveListener(OnClickOK);
        btn_Cancel.onClick.RemoveListener(OnClickCancel);
        
        cancelAction.performed -= OnCancel;
    }

    IEnumerator WaitAndThenSelectDefaultButton()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// The body-only form hides the title, while the two-text form below hides the power icon
    /// instead.
    /// </summary>
    public void Init(string bodyText, UnityAction _onConfirm)
    {
        text_Title.gameObject.SetActive(false);
        text_Body.text = bodyText;
        onConfirm = _onConfirm;
    }

    public void Init(string titleText, string bodyText, UnityAction _onConfirm)
    {
        powerIcon.SetActive(false);
        text_Title.text = titleText;
        text_Body.text = bodyText;
        onConfirm = _onConfirm;
    }

    private void OnCancel(InputAction.CallbackContext obj)
    {
        OnClickCancel();
    }
    
    private void OnClickCancel()
    {
        if (buttonsEnabled)
        {
            AnimateOut();
        }       
    }

    private void OnClickOK()
    {
        if (buttonsEnabled)
        {
            onConfirm?.Invoke();
            AnimateOut();
        }
    }

    private void AnimateOut()
    {
        // Cleared first so clicks or Cancel presses during the exit animation do nothing; for
        // example, a second OK cannot invoke onConfirm twice.
        buttonsEnabled = false;
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.introWhoosh, 1.0f);
        animsDone = 0;
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].AnimateOut(AnimDone);
        }
    }

    private int animsDone;
    /// <summary>
    /// Counts completion callbacks: with three anims, the third call deactivates the popup.
    /// </summary>
    private void AnimDone()
    {
        animsDone++;
        if (animsDone == anims.Length)
        {
            OnAnimatedOut();
        }
    }

    private void OnAnimatedOut()
    {
        gameObject.SetActive(false);
    }
}
