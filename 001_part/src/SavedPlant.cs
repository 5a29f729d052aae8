using UnityEngine;
[System.Serializable]
public class SavedPlant
{
}
