/// <summary>
/// The lines a character says on entering for an older visit.
/// </summary>
[System.Serializable]
public class VisitDialogue
{
    public CharacterDialogue[] lines;
}
