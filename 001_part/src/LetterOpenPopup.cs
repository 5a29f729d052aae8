/*
 * Popup with one button that opens the envelope given to Init and then hides itself, so Init must
 * run before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterOpenPopup : MonoBehaviour
{
    public Button button_Open;

    private Envelope envelope;

    public void Init(Envelope _envelope)
    {
        this.envelope = _envelope;
    }

    void OnEnable()
    {
        button_Open.onClick.AddListener(OnClickOpen);
    }

    void OnDisable()
    {
        button_Open.onClick.RemoveListener(OnClickOpen);
    }

    void OnClickOpen()
    {
        envelope.Open();

        gameObject.SetActive(false);
    }
}
