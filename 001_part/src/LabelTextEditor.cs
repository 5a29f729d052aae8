/*
 * Lets the player edit the label text of the item currently being inspected. Listeners are
 * attached only while the component is enabled. On each keystroke, line breaks are removed and
 * runs of whitespace are held to two characters. When editing ends, the text is saved, the update
 * event is raised, and the field is deselected and briefly locked.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class LabelTextEditor : MonoBehaviour
{
    [SerializeField] private TMP_InputField inputField;
    [SerializeField] private RuntimeItemReference currentlyInspectedItem = null;
    [SerializeField] private GameEvent onLabelUpdated;

    private char prevChar;

    private void OnEnable()
    {
        inputField.onValueChanged.AddListener(OnValueChanged);
        inputField.onEndEdit.AddListener(OnFinishedEditing);
        inputField.interactable = true;
    }
    private void OnDisable()
    {
        inputField.onValueChanged.RemoveListener(OnValueChanged);
        inputField.onEndEdit.RemoveListener(OnFinishedEditing);
    }

    private void OnValueChanged(string text)
    {
        // If the last two characters are whitespace, the newest one is dropped. Typing a third
        // space after "ab  " therefore still leaves "ab  ".
        if (text.Length >= 2 && char.IsWhiteSpace(text[text.Length - 2]) && char.IsWhiteSpace(text[text.Length - 1]))
        {
            text = text.Remove(text.Length - 1);
        }
        inputField.text = text.Replace("\r", "").Replace("\n", "");
    }

    public void ExitEditing()
    {
        OnFinishedEditing(inputField.text);
    }

    private void OnFinishedEditing(string newLabelText)
    {
        // The text is stripped again because ending an edit can deliver text that did not go
        // through OnValueChanged.
        newLabelText = newLabelText.Replace("\r", "").Replace("\n", "");

        inputField.text = newLabelText;
        PlayerData.currentSave.UpdateLabelText(currentlyInspectedItem.data.itemData.ID, newLabelText);
        onLabelUpdated.Raise();

        // Deselection is delayed by one frame so it does not interfere with the input field's own
        // end-edit handling.
        StartCoroutine(DeselectNextFrame());
    }

    private IEnumerator DeselectNextFrame()
    {
        yield return null;
        inputField.interactable = false;

        if (!EventSystem.current.alreadySelecting)
            EventSystem.current.SetSelectedGameObject(null);

        // The field stays non-interactable for 0.1 seconds, so the same input cannot immediately
        // reopen it.
        yield return new WaitForSeconds(0.1f);
        inputField.interactable = true;

    }
}
