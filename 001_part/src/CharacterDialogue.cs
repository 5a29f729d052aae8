using UnityEngine;
[System.Serializable]
public class CharacterDialogue
{
}
