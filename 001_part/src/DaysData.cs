/*
 * Holds the day list and the prologue text. The current-day getters index into the list using the
 * current save's day index, so that index must lie within the bounds of days.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/DaysData"))]
public class DaysData : ScriptableObject
{
    public int startingDayForTesting = 1;
    public DayOfTheWeek dayOfTheWeekData;

    public Day[] days;
    public LocalizedString[] prologue;

    public string GetCurrentDayText(int dayNumber) => dayOfTheWeekData.GetDayText(dayNumber);
    public string GetCurrentDayOfTheWeek() => dayOfTheWeekData.GetDay(PlayerData.currentSave.currentDayIndex);
    public Day GetCurrentDay() => days[PlayerData.currentSave.currentDayIndex];
}
