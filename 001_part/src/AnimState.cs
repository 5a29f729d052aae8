using UnityEngine;
[System.Serializable]
public class AnimState
{
}
