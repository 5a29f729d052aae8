/// <summary>
/// Base of the events whose name plate and buttons are shown by a ButtonContainerActiveHandler: the
/// event says when its name and buttons may show, and the handler turns the buttons on and off
/// through it.
/// </summary>
public abstract class EventTemplate : CharacterAndMapEventBase
{
    public bool nameCanBeActive { get; protected set; }
    public bool buttonsCanBeActive { get; protected set; }

    public void EnableButtons()
    {
        ShowButtons();
    }

    public void DisableButtons()
    {
        HideButtons();
    }
}
