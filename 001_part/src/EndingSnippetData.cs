using UnityEngine;
public class EndingSnippetData : ScriptableObject
{
}
