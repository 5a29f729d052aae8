/// <summary>
/// Listener component that relays int payloads from a GameEventWithInt.
/// </summary>
public class GameEventWithIntListener : GameEventWithDataListener<int>
{
    
}
