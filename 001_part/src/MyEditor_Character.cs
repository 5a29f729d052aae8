using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The visiting character's name on a visit panel of the story-data viewer.
/// </summary>
public class MyEditor_Character : MonoBehaviour
{
    [SerializeField] private Text text_Name;

    public void SetCharacter(CharacterData characterData)
    {
        text_Name.text = characterData.fullName;
    }
}
