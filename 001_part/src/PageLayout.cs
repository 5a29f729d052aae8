/// <summary>
/// A serializable pair of plant book pages for the left and right sides.
/// </summary>
[System.Serializable]
public class PageLayout
{
    public PlantBookPage page_Left, page_Right;
}
