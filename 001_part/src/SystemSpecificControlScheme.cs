/// <summary>
/// The control scheme down to the kind of gamepad, for input-dependent UI.
/// </summary>
public enum SystemSpecificControlScheme
{
    MouseAndKeyboard,
    GenericGamepad,
    PlayStation
}
