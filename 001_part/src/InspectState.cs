/// <summary>
/// What the inspect screen is showing: the item, or its label editor.
/// </summary>
public enum InspectState
{
    Inspecting,
    EditingLabel
}
