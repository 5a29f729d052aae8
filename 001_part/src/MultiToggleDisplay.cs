/*
 * Shows or hides a filled circle that marks this option as selected or not.
 */
using UnityEngine;

public class MultiToggleDisplay : MonoBehaviour
{
    [SerializeField] private GameObject filledCircle;

    public void Select()
    {
        filledCircle.SetActive(true);
    }

    public void Deselect()
    {
        filledCircle.SetActive(false);
    }
}
