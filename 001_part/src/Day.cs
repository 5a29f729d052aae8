using UnityEngine;
[System.Serializable]
public class Day
{
}
