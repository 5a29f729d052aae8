/// <summary>
/// A part of the UI that ActiveUIManager switches on and off, one at a time.
/// </summary>
public interface IUIArea
{
    void OnActivateUIArea();
    void OnDeactivateUIArea();
}
