using UnityEngine;
public class LetterData : ScriptableObject
{
}
