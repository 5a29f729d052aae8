using UnityEngine;
[System.Serializable]
public class SingleMapEntry
{
}
