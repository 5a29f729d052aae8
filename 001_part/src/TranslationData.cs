using UnityEngine;
public class TranslationData : ScriptableObject
{
}
