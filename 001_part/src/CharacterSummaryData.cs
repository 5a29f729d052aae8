/*
 * Chooses which character summary and skin to show, based on the current save's triggers.
 * CharacterSummaryData walks its summaries from last to first and returns the first one whose
 * triggers are set, so later entries take priority. That summary then picks a skin: the first
 * trigger-dependent skin that matches wins, otherwise its base skin is used.
 */
using UnityEngine;
using UnityEngine.Localization;

[System.Serializable]
public class TriggerDependentSummary
{
    public CharacterSkin characterSkin;
    public TriggerDependentSkin[] triggerDependentSkins;
    public bool hasBlackEyes;
    public CharacterStatus status;
    public LocalizedString statusText;
    public LocalizedString summaryText;

    [SerializeField] TriggerCheck[] requiredTriggers;
    public bool PassesTriggerCheck() => PlayerData.currentSave.TriggersSet(requiredTriggers);

    public CharacterSkin GetCharacterSkin()
    {
        if (triggerDependentSkins != null)
        {
            for (int i = 0 ; i < triggerDependentSkins.Length ; i++)
            {
                if (PlayerData.currentSave.TriggersSet(triggerDependentSkins[i].requiredTriggers))
                {
                    return triggerDependentSkins[i].characterSkin;
                }
            }
        }
        return characterSkin;
    }
}

[CreateAssetMenu(menuName = ("Data/CharacterSummary"))]
public class CharacterSummaryData : ScriptableObject
{
    public CharacterData character;
    [SerializeField] TriggerDependentSummary[] summaries;
    public TriggerDependentSummary GetSummary()
    {
        for (int i = summaries.Length - 1 ; i >= 0 ; i--)
        {
            if (summaries[i].PassesTriggerCheck())
            {
                return summaries[i];
            }
        }
        // Reached when no summary passes its check. An empty array throws here.
        return summaries[0];
    }
}
