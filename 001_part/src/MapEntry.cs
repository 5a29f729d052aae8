using UnityEngine;
public class MapEntry : ScriptableObject
{
}
