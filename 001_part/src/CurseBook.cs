/*
 * Book of curses laid out two per page, with no contents pages. The page count is the number of
 * curses divided by two and rounded up, so 5 curses give 3 pages. Each page takes the left or
 * right prefab by its number's parity and builds its own entries.
 */
using UnityEngine;

public class CurseBook : Book
{
    [SerializeField] private CurseBookPage prefab_PageLeft;
    [SerializeField] private CurseBookPage prefab_PageRight;
    [SerializeField] private CurseBookData curseBookData;

    public override int GetTotalContentsPages()
    {
        return 0;
    }

    public override int GetTotalMainPages()
    {
        return Mathf.CeilToInt( curseBookData.curses.Count / 2f);
    }

    public override int GetTotalPages()
    {
        return GetTotalContentsPages() + GetTotalMainPages();
    }

    public override GameObject InstantiatePage(int pageNumber)
    {
        CurseBookPage prefabToUse;
        if (pageNumber.IsEven() == false)
            prefabToUse = prefab_PageLeft;
        else
            prefabToUse = prefab_PageRight;

        CurseBookPage curseBookPage = Instantiate(prefabToUse, pageContainer);
        curseBookPage.BuildPage(pageNumber, curseBookData.curses);
        return curseBookPage.gameObject;
    }
}
