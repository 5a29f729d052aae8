using UnityEngine;
[System.Serializable]
public class ThaumicFieldPrefab
{
}
