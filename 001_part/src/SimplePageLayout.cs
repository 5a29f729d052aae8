/// <summary>
/// A serializable pair of simple book pages for the left and right sides.
/// </summary>
[System.Serializable]
public class SimplePageLayout
{
    public SimpleBookPage page_Left, page_Right;
}
