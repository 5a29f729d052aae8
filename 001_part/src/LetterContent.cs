/*
 * Empty base for letter content blocks, which lets a letter hold text and image blocks in one
 * array.
 */
using UnityEngine;

public class LetterContent : ScriptableObject
{

}
