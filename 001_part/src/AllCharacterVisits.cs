using UnityEngine;
public class AllCharacterVisits : ScriptableObject
{
}
