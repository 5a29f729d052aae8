using UnityEngine;
public class PageData : ScriptableObject
{
}
