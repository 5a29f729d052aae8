/// <summary>
/// Which thaumic field prefab shows a field type.
/// </summary>
[System.Serializable]
public class ThaumicFieldPrefab
{
    public ThaumicFieldType thaumicFieldType;
    public ThaumicField prefab;
}
