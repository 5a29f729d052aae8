using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// The older story data: every day with its visits and the prologue phrase of each day.
/// </summary>
[CreateAssetMenu(menuName = ("Data/AllCharacterVisits"))]
public class AllCharacterVisits : ScriptableObject
{
    public Day[] days;
    public string[] phrases_prologue;

    /// <summary>
    /// The prologues in the current language, one per day.
    /// </summary>
    public string[] prologue => System.Array.ConvertAll(phrases_prologue, LocalizationService.GetPhraseTranslation);

    public Day GetCurrentDay()
    {
        return days[PlayerData.instance.currentDayIndex];
    }

    public bool CharacterHasVisitedAtLeastOnce(CharacterData character)
    {
        bool visited = false;
        ForEachVisitSoFar(character, (dayIndex, visit) => visited = true);
        return visited;
    }

    /// <summary>
    /// What the character said on each of their visits so far, under a title for each day.
    /// </summary>
    public string GetChatLog(CharacterData character)
    {
        string log = "";
        int lastDay = -1;
        ForEachVisitSoFar(character, (dayIndex, visit) =>
        {
            if (dayIndex != lastDay)
            {
                lastDay = dayIndex;
                log += "\n\n" + LocalizationService.GetPhraseTranslation("day").Replace("<DayNumber>", days[dayIndex].dayNo.ToString()) + "\n";
            }
            if (visit.visitDialogue == null || visit.visitDialogue.lines == null) return;
            for (int i = 0; i < visit.visitDialogue.lines.Length; i++)
            {
                log += "\n" + LocalizationHandler.GetLocalizedString(visit.visitDialogue.lines[i].line);
            }
        });
        return log;
    }

    /// <summary>
    /// Visits of the character that have taken place: every earlier day, and on the current day up to
    /// the current visit, counting only visits whose triggers are set.
    /// </summary>
    private void ForEachVisitSoFar(CharacterData character, System.Action<int, VisitData> action)
    {
        PlayerData save = PlayerData.instance;
        for (int d = 0; d <= save.currentDayIndex && d < days.Length; d++)
        {
            VisitData[] visits = days[d].visits;
            int end = d == save.currentDayIndex ? Mathf.Min(save.currentVisitIndex + 1, visits.Length) : visits.Length;
            for (int v = 0; v < end; v++)
            {
                if (visits[v].character == character && save.TriggersSet(visits[v].requiredTriggers))
                {
                    action(d, visits[v]);
                }
            }
        }
    }
}
