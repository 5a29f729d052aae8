using UnityEngine;
public class AllEndingSnippetData : ScriptableObject
{
}
