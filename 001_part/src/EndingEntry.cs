using UnityEngine;
[System.Serializable]
public class EndingEntry
{
}
