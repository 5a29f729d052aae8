using UnityEngine;
public class ItemData : ScriptableObjectWithID
{
}
