using UnityEngine;
public class VisitData : ScriptableObject
{
}
