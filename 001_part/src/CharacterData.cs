using UnityEngine;
public class CharacterData : ScriptableObjectWithID
{
}
