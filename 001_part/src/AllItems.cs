using UnityEngine;
public class AllItems : ScriptableObject
{
}
