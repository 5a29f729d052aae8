using UnityEngine;
public class ClueData : ScriptableObject
{
}
