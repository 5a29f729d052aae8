/*
 * Writes the current day number and weekday into TextMeshPro fields once at Start, either split
 * over two texts or joined on two lines of one text.
 */
using UnityEngine;
using TMPro;
using NaughtyAttributes;

public class DayTextSetter : MonoBehaviour
{
    [SerializeField]
    private DaysData allDays;
    [SerializeField]
    private bool splitText;
    [SerializeField]
    private TextMeshProUGUI text;
    /// <summary>
    /// ShowIf shows this field in the inspector only when splitText is on; it is only used in split
    /// mode.
    /// </summary>
    [SerializeField, ShowIf("splitText")]
    private TextMeshProUGUI text_DayNumber;

    private void Start()
    {
        if (splitText)
        {
            // The saved day index is zero-based, so one is added for display: index 0 shows as day
            // 1.
            text_DayNumber.text = allDays.GetCurrentDayText(PlayerData.currentSave.currentDayIndex + 1);
            text.text = allDays.GetCurrentDayOfTheWeek();
        }
        else
        {
            text.text = allDays.GetCurrentDayText(PlayerData.currentSave.currentDayIndex + 1) + "\n" + allDays.GetCurrentDayOfTheWeek();
        }
    }
}
