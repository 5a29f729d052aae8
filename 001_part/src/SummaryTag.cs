/*
 * Fills a diary summary tag once, on Awake. It takes the triggered diary entry and shows the
 * numeral at that entry's index, along with its localized title and summary.
 */
using UnityEngine;
using TMPro;

public class SummaryTag : MonoBehaviour
{
    // --- COMPONENTS --- //
    [SerializeField] private DiaryEntries diaryEntries;


    // --- TEXT ELEMENTS --- //
    [SerializeField] private TextMeshProUGUI text_Numeral;
    [SerializeField] private TextMeshProUGUI text_Title;
    [SerializeField] private TextMeshProUGUI text_Summary;


    // --- UNITY METHODS --- //

    private void Awake()
    {
        DiaryEntryData entry = diaryEntries.GetTriggeredDiaryEntry();

        // The entry's index selects from Numerals.numeralList, so index 2 picks the list's third
        // element.
        text_Numeral.text = Numerals.numeralList[diaryEntries.GetIndex(entry)];
        text_Title.text = LocalizationHandler.GetLocalizedString(entry.title);
        text_Summary.text = LocalizationHandler.GetLocalizedString(entry.summary);
    }
}
