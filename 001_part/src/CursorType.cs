/// <summary>
/// The cursor looks that CursorManager can show.
/// </summary>
public enum CursorType
{
    Standard,
    ButtonHand,
    PageTurnLeft,
    PageTurnRight,
    GrabHand,
    GrabHandFull,
    Text,
    NoEntry,
    PetCat,
    CloseBookLeft,
    CloseBookRight
}
