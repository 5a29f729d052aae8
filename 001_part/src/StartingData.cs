using UnityEngine;
public class StartingData : ScriptableObject
{
}
