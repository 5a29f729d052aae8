/*
 * Holds the ordered list of curse entries that make up the curse book.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/CurseBookData"))]
public class CurseBookData : ScriptableObject
{
    public List<CurseData> curses;
}
