/// <summary>
/// Holds one label's icon, colour, shape and text. IsTheSameAs compares the three assets with ==
/// and the text by string value, and Label uses it to skip redrawing unchanged data.
/// </summary>
public struct SingleLabelData
{
    public LabelIcon icon;
    public LabelColour colour;
    public LabelShape shape;
    public string text;

    public SingleLabelData(LabelIcon icon, LabelColour colour, LabelShape shape, string text)
    {
        this.icon = icon;
        this.colour = colour;
        this.shape = shape;
        this.text = text;
    }

    public bool IsTheSameAs(SingleLabelData other)
    {
        return icon == other.icon && colour == other.colour && shape == other.shape && text == other.text;
    }
}
