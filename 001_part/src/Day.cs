using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// One day of the story: its visits in order, weather, the clue card given when it ends and what
/// must be done before it can end.
/// </summary>
[System.Serializable]
public class Day
{
    public int dayNo;
    /// <summary>
    /// Phrase key of the date shown in the older load list.
    /// </summary>
    public string date;
    public bool isEpilogue;
    public bool isPostGame;

    public VisitData[] visits;
    public WeatherData weather;

    public ClueCardData clueAtEndOfDay;
    public TriggerCheck[] requiredTriggersToEndDay;
    public LocalizedString narration_CantEndDay;

    public bool IsRaining()
    {
        return weather != null && weather.rain != RainType.None;
    }
}
