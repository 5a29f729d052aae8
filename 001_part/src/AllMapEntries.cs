using UnityEngine;
public class AllMapEntries : ScriptableObject
{
}
