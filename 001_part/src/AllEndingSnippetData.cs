using UnityEngine;

/// <summary>
/// The older endings' texts; the one shown is the last whose triggers are set.
/// </summary>
[CreateAssetMenu(menuName = ("Data/AllEndingSnippetData"))]
public class AllEndingSnippetData : ScriptableObject
{
    public EndingSnippetData[] endings;

    /// <summary>
    /// Later endings take priority; the first one is the default when none is reached.
    /// </summary>
    public EndingSnippetData GetEnding()
    {
        for (int i = endings.Length - 1; i > 0; i--)
        {
            if (PlayerData.instance.TriggersSet(endings[i].requiredTriggers)) return endings[i];
        }
        return endings[0];
    }
}
