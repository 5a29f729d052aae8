using UnityEngine;
[System.Serializable]
public class SavedDeskItem
{
}
