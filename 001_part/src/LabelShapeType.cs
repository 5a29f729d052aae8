/// <summary>
/// The two sets of label shapes; Type2 labels are kept apart from Type1.
/// </summary>
public enum LabelShapeType
{
    Type1,
    Type2
}
