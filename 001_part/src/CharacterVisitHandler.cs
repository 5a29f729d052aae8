using UnityEngine;

/// <summary>
/// Runs the day's customer visits in order. Each visit whose required triggers are set is played by
/// the character event; visits whose triggers are not set are passed over. A visit that was running
/// when the game was saved starts again on load. An ending stops further visits.
/// </summary>
public class CharacterVisitHandler : MonoBehaviour
{
    [SerializeField] private DaysData allVisits;
    [SerializeField] private CharacterEvent characterEvent;
    [SerializeField] private float delayBeforeVisit = 2f;
    [SerializeField] private CharacterBiosButton biosButton;

    public CharacterData currentCharacter { get; private set; }

    private bool endingTriggered;

    private void OnEnable()
    {
        characterEvent.onVisitFinished += OnVisitFinished;
    }

    private void OnDisable()
    {
        characterEvent.onVisitFinished -= OnVisitFinished;
    }

    private void Start()
    {
        if (PlayerData.currentSave.visitIsActive && PlayerData.currentSave.currentVisitIndex >= 0)
            StartVisit(PlayerData.currentSave.currentVisitIndex);
        else
            ScheduleNextVisit();
    }

    public void OnEndingTriggered()
    {
        endingTriggered = true;
        LeanTween.cancel(gameObject);
    }

    private void ScheduleNextVisit()
    {
        LeanTween.delayedCall(gameObject, delayBeforeVisit, StartNextVisit);
    }

    private void StartNextVisit()
    {
        if (endingTriggered)
            return;

        VisitData[] visits = allVisits.GetCurrentDay().visits;
        for (int i = PlayerData.currentSave.currentVisitIndex + 1; i < visits.Length; i++)
        {
            if (PlayerData.currentSave.TriggersSet(visits[i].requiredTriggers))
            {
                StartVisit(i);
                return;
            }
        }

        currentCharacter = null;
    }

    private void StartVisit(int visitIndex)
    {
        VisitData visit = allVisits.GetCurrentDay().visits[visitIndex];

        PlayerData.currentSave.currentVisitIndex = visitIndex;
        PlayerData.currentSave.visitIsActive = true;
        currentCharacter = visit.character;

        // Meeting a character for the first time adds their card to the bios and shows the bios button.
        bool firstMeeting = !PlayerData.currentSave.HasEncounteredCharacter(visit.character);
        PlayerData.currentSave.EncounterCharacter(visit.character);
        if (firstMeeting)
        {
            biosButton.gameObject.SetActive(true);
            biosButton.OnNewCharacterBioAvailable();
        }

        characterEvent.StartVisit(visit);
    }

    private void OnVisitFinished()
    {
        PlayerData.currentSave.visitIsActive = false;
        currentCharacter = null;
        PlayerData.Autosave();

        ScheduleNextVisit();
    }
}
