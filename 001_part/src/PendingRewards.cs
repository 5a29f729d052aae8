using UnityEngine;
[System.Serializable]
public class PendingRewards
{
}
