using UnityEngine;
public class RandomMapEntries : ScriptableObject
{
}
