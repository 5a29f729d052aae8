using UnityEngine;
public class AllPlantData : ScriptableObject
{
}
