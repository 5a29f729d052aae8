/*
 * Shows one credited name by writing it into a text field.
 */
using TMPro;
using UnityEngine;

public class CreditName : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Name;

    public void SetName(string name)
    {
        text_Name.text = name;
    }
}
