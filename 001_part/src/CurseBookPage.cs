/*
 * Instantiates two curses per page, starting at index 2 × (page − 1). Page 3 with 5 curses shows
 * only index 4, and a page past the end shows none.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurseBookPage : MonoBehaviour
{
    [SerializeField] private CurseBookEntry prefab_CurseBookEntry;
    [SerializeField] private RectTransform container;

    public const int PER_PAGE = 2;

    public void BuildPage(int pageNumber, List<CurseData> curses)
    {
        int index = PER_PAGE * (pageNumber-1);

        int endIndex = Mathf.Min(curses.Count, index + PER_PAGE);
        for (int i = index; i < endIndex; i++)
        {
            CurseBookEntry curseBookEntry = Instantiate(prefab_CurseBookEntry, container);
            curseBookEntry.UpdateEntry(curses[i]);
        }
    }
}
