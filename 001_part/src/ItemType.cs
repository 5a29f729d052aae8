/// <summary>
/// The broad kind of an item, for its special handling.
/// </summary>
public enum ItemType
{
    Normal,
    Plant,
    Book,
    Paper,
    Card,
    Map,
    Candle,
    Pendant
}
