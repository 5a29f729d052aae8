/*
 * Serializable pair of buttons whose button and gameObject accessors always return the standalone
 * button, never button_Switch.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SwitchableButton
{
    [SerializeField]
    private Button button_Standalone;

    [SerializeField]
    private Button button_Switch;

    public Button button
    {
        get
        {
            return button_Standalone;
        }
    }

    public GameObject gameObject
    {
        get
        {
            return button.gameObject;
        }
    }
}
