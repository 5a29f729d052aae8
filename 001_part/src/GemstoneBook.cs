/*
 * Book with one gemstone per page and no contents pages, where page n shows gemstonesData[n − 1].
 * The prefab is chosen by the page's parity. A page number beyond the data builds an empty page.
 */
using UnityEngine;

public class GemstoneBook : Book
{
    [SerializeField] private GemstoneBookPage pageLeftPrefab;
    [SerializeField] private GemstoneBookPage pageRightPrefab;

    [SerializeField] private GemstoneData[] gemstonesData;

    public override int GetTotalMainPages()
    {
        return gemstonesData.Length;
    }

    public override int GetTotalContentsPages()
    {
        return 0;
    }

    public override int GetTotalPages()
    {
        return GetTotalContentsPages() + GetTotalMainPages();
    }

    public override GameObject InstantiatePage(int pageNumber)
    {
        var prefab = !pageNumber.IsEven() ? pageLeftPrefab : pageRightPrefab;
        var page = Instantiate(prefab, pageContainer);

        if ((pageNumber-1) < gemstonesData.Length)
            page.BuildPage(gemstonesData[pageNumber-1]);
        else
            page.DisplayEmpty();

        return page.gameObject;
    }
}
