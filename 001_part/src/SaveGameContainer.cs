using TMPro;
using UnityEngine;

/// <summary>
/// Groups the older load list's saves of one game under a title.
/// </summary>
public class SaveGameContainer : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Title;

    public void SetTitle(string title)
    {
        text_Title.text = title;
    }
}
