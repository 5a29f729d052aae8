using UnityEngine;
public class PlantData : ScriptableObject
{
}
