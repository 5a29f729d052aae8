/*
 * Flips a target object's active state on each click of the assigned button, and only listens
 * while this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonToggleEnabled : MonoBehaviour
{
    public Button button;
    public GameObject toEnable;

    private void OnEnable()
    {
        button.onClick.AddListener(OnClick);
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
    }

    void OnClick()
    {
        toEnable.SetActive(!toEnable.activeSelf);
    }
}
