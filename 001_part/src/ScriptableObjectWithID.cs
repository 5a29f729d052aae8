/// <summary>
/// Base for assets identified by their asset name. ID simply returns the object's name, so renaming
/// the asset changes its ID.
/// </summary>
public class ScriptableObjectWithID : UnityEngine.ScriptableObject
{
    public string ID => name;
}
