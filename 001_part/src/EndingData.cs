using UnityEngine;
public class EndingData : ScriptableObject
{
}
