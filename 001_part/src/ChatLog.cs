/*
 * Rebuilds a log of one character's past dialogue. For each day up to the current one, it finds
 * that character's visits whose required triggers are set. It adds a day title before the first
 * such visit, then one text block per visit holding all of its dialogue lines.
 */
using UnityEngine;
using UnityEngine.Localization;

public class ChatLog : MonoBehaviour
{
    [SerializeField] DaysData allVisits = null;

    [SerializeField] TextLayout prefab_DayTitle = null;
    [SerializeField] TextLayout prefab_Visit = null;

    [SerializeField] RectTransform container = null;

    [SerializeField] LocalizedString string_DayText = null;

    public void Populate(CharacterData characterData)
    {
        // Clears the previous entries so that repeated calls do not duplicate the log.
        container.DestroyAllChildren();
        
        AddCharacterVisitLog(characterData);
    }

    void AddCharacterVisitLog(CharacterData characterData)
    {
        // Day indices run from 0 to currentDayIndex, while the titles use day numbers starting at
        // 1.
        for ( int i = 0; i <= PlayerData.currentSave.currentDayIndex; i++ )
            AddVisitLogsOnDay( i + 1, characterData, allVisits.days[i].visits );
    }

    void AddVisitLogsOnDay(int dayNumber, CharacterData characterData, VisitData[] visits)
    {
        bool dayTitleNotAdded = true;
        
        for ( int i = 0; i < visits.Length; i++ )
        {
            // On the current day only visits already reached are listed. With currentVisitIndex 2,
            // visits 0 and 1 appear, and visit 2 appears too once it is no longer active.
            if ( dayNumber == PlayerData.currentSave.currentDayIndex + 1 )
            {
                if ( i > PlayerData.currentSave.currentVisitIndex || ( i == PlayerData.currentSave.currentVisitIndex && PlayerData.currentSave.visitIsActive ) )
                {
                    break;
                }
            }
            
            if ( visits[i].character == characterData )
            {
                if ( PlayerData.currentSave.TriggersSet(visits[i].requiredTriggers) )
                {
                    if ( dayTitleNotAdded )
                    {
                        dayTitleNotAdded = false;
                        
                        // The localised title has its <DayNumber> token replaced by the day
                        // number.
                        Instantiate( prefab_DayTitle, container ).SetText( LocalizationHandler.GetLocalizedString(string_DayText).Replace("<DayNumber>", dayNumber.ToString()) );
                    }
                    
                    Instantiate( prefab_Visit, container ).SetText( GetVisitChatLog(visits[i].visitEvents) );
                }
            }
        }
    }

    string GetVisitChatLog(SequencedEvent[] events)
    {
        string log = "";

        // Only DialogueEvent lines go into the log, and each is followed by a blank line.
        for ( int i = 0; i < events.Length; i++ )
        {
            if ( events[i] is DialogueEvent )
            {
                DialogueEvent dialogueEvent = events[i] as DialogueEvent;

                for ( int j = 0; j < dialogueEvent.dialogueLines.Length; j++ )
                {
                    log += LocalizationHandler.GetLocalizedString(dialogueEvent.dialogueLines[j].line);
                    log += "\n";
                    log += "\n";
                }
            }
        }

        return log;
    }
}
