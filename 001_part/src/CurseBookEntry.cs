/*
 * Fills one curse entry's title and body with localized strings looked up from the curse's name
 * and text.
 */
using TMPro;
using UnityEngine;

public class CurseBookEntry : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Title;
    [SerializeField] private TextMeshProUGUI text_Entry;

    public void UpdateEntry(CurseData curseData)
    {
        text_Title.text = LocalizationHandler.GetLocalizedString(curseData.curseName);
        text_Entry.text = LocalizationHandler.GetLocalizedString(curseData.curseText);
    }
}
