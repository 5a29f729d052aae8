/// <summary>
/// The older kinds of desk items.
/// </summary>
public enum DeskItemType
{
    Misc,
    Letter,
    Note,
    Page,
    Clue,
    Map,
    Labels,
    PlantBook,
    Viewer
}
