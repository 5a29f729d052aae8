/*
 * Adds a MyButton component to each Button found in the scene that lacks one, and leaves buttons
 * that already have it untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUpdater : MonoBehaviour
{
    private void UpdateButtons()
    {
        var buttons = FindObjectsOfType<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            var myB = buttons[i].GetComponent<MyButton>();
            if (myB == null)
            {
                buttons[i].gameObject.AddComponent<MyButton>();
            }
        }
    }
}
