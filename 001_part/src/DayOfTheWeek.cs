/*
 * Localized day labels: GetDayText fills a day-number template, and GetDay returns a weekday name,
 * or the epilogue label from day index 18 on.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = "Data/DayOfTheWeek")]
public class DayOfTheWeek : ScriptableObject
{
    [SerializeField]
    private LocalizedString[] daysOfTheWeek;
    [SerializeField]
    private LocalizedString epilogue;
    [SerializeField]
    private LocalizedString day;

    // This offset accounts for the debug days which go out of order
    private int startingDayOffset = 3;

    public string GetDayText(int dayNumber)
    {
        // The localized day string must contain the literal token <DayNumber>, which is replaced
        // by the given number.
        return LocalizationHandler.GetLocalizedString(day).Replace("<DayNumber>", dayNumber.ToString());
    }

    public string GetDay(int dayIndex)
    {
        if(dayIndex >= 18)
        {
            return LocalizationHandler.GetLocalizedString(epilogue);
        }

        // Example with seven names: index 0 gives entry 3 and index 5 gives (5 + 3) % 7 = 1. An
        // empty array would divide by zero.
        return LocalizationHandler.GetLocalizedString(daysOfTheWeek[(dayIndex + startingDayOffset) % daysOfTheWeek.Length]);
    }
}
