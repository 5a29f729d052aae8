/// <summary>
/// An item listed under an index term; like a contents line, clicking turns to that item's page.
/// </summary>
public class ItemIndexButton : ItemContentsButton
{
}
