/*
 * A confirmation dialog module with a subtitle and Yes and No buttons. Clicking either button
 * raises the matching onYes or onNo event to subscribers, then closes the surrounding overlay
 * through the MenuModule base.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AreYouSure : MenuModule
{
    public delegate void OnYesEvent();
    public delegate void OnNoEvent();

    public event OnYesEvent onYes;
    public event OnNoEvent onNo;

    [SerializeField] private TextMeshProUGUI text_Subtitle;
    [SerializeField] private Button button_Yes;
    [SerializeField] private Button button_No;

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable, so re-enabling the dialog does not
        // stack duplicate handlers.
        button_Yes.onClick.AddListener(OnClickYes);
        button_No.onClick.AddListener(OnClickNo);
    }

    private void OnDisable()
    {
        button_Yes.onClick.RemoveListener(OnClickYes);
        button_No.onClick.RemoveListener(OnClickNo);
    }

    public void SetSubtitle(string sub)
    {
        text_Subtitle.text = sub;
    }

    private void OnClickYes()
    {
        this.onYes?.Invoke();
        ExitMenuOverlay();
    }

    private void OnClickNo()
    {
        this.onNo?.Invoke();
        ExitMenuOverlay();
    }
}
