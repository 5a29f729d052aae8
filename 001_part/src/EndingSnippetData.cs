using UnityEngine;

/// <summary>
/// The older end-of-game texts of one ending, reached when its triggers are set.
/// </summary>
[CreateAssetMenu(menuName = ("Data/EndingSnippetData"))]
public class EndingSnippetData : ScriptableObject
{
    public int index;
    public Trigger[] requiredTriggers;
    public PlantData plant;
    public string phrase_title;
    public string phrase_ending;
    public string[] phrases_diaryText;
}
