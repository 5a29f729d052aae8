/*
 * Item book laid out as an even number of contents pages, then one or two pages per owned item,
 * then index pages from IndexSetup. InstantiatePage maps a page number to its section and prefab.
 * When it builds a left page it records what is shown, so GetCurrentPageIndex can find that place
 * again after pages are added. Page counts and item positions all come from the same
 * GetDoubleOrSinglePage walk, so those methods must stay in step.
 */
using UnityEngine;

public class ItemBook : Book
{
    [SerializeField] private BookIndex index;
    [SerializeField] private AllItems allItems;
    [SerializeField] private ItemBookContentsPage contentsPageLeftPrefab;
    [SerializeField] private ItemBookContentsPage contentsPageRightPrefab;
    [SerializeField] private ItemBookPageLeft pageLeftPrefab;
    [SerializeField] private ItemBookPageLeft pageRightWithTextPrefab;
    [SerializeField] private ItemBookPageRight pageRightPrefab;
    [SerializeField] private ItemBookIndexPage indexPageLeftPrefab;
    [SerializeField] private ItemBookIndexPage indexPageRightPrefab;
    [SerializeField] private NamedTrigger trigger_MoonHeartIndexHint;

    /// <summary>
    /// Item index of the last left page built: -1 for contents pages, and the owned count + 1000
    /// for index pages.
    /// </summary>
    private int currentItemIndex = -1;
    private ItemData currentPageItemData;

    private IndexSetup indexSetup;
    /// <summary>
    /// Owned count at the last index build; UpdateKnownPages rebuilds the index only when the owned
    /// count has grown past it.
    /// </summary>
    private int knownPages;

    private void OnEnable()
    {
        ItemPageGiver.onItemPageAdded += OnBookPageAdded;

        UpdateKnownPages();
    }

    private void OnDisable()
    {
        ItemPageGiver.onItemPageAdded -= OnBookPageAdded;
    }

    public override void Start()
    {
        // UpdateKnownPages does nothing until this IndexSetup exists.
        indexSetup = new IndexSetup();
        UpdateIndex();

        base.Start();
    }

    public void OnBookPageAdded(int newPageIndex)
    {
        UpdateKnownPages();
    }

    public void UpdateIndex()
    {
        // The left index prefab supplies the heights used to paginate the terms.
        indexSetup.RunSetup(indexPageLeftPrefab, allItems, index);
        knownPages = PlayerData.currentSave.itemBookPagesOwned.Count;
    }

    private void UpdateKnownPages()
    {
        if (indexSetup == null)
            return;

        if (knownPages < PlayerData.currentSave.itemBookPagesOwned.Count)
            UpdateIndex();
    }

    /// <summary>
    /// Returns -1 on contents pages and returns the index marker unchanged. Otherwise it recomputes
    /// the left page of the current item's spread, so the result follows the item when earlier
    /// pages are added. Example: 2 contents pages and 3 earlier item pages give 6, which is even,
    /// so 5.
    /// </summary>
    public override int GetCurrentPageIndex()
    {
        if (currentItemIndex < 0)
            return -1;

        if (currentItemIndex > PlayerData.currentSave.itemBookPagesOwned.Count)
            return currentItemIndex;

        if (currentPageItemData == null)
            return -1;

        int page = GetTotalContentsPages() + GetTotalPagesBeforeItem(currentPageItemData) + 1;
        if (page.IsEven())
            page--;

        return page;
    }

    /// <summary>
    /// Contents pages come first, then GetTotalMainPages item pages, and the index after that. Each
    /// number is made relative to its section before building.
    /// </summary>
    public override GameObject InstantiatePage(int pageNumber)
    {
        if (pageNumber <= GetTotalContentsPages())
        {
            bool isOddNumber = !pageNumber.IsEven();

            if (isOddNumber)
            {
                currentItemIndex = -1;
                currentPageItemData = null;
                return InstantiateContentsPageLeft(pageNumber);
            }
            else
            {
                return InstantiateContentsPageRight(pageNumber);
            }
        }

        if (pageNumber <= GetTotalContentsPages() + GetTotalMainPages())
        {
            pageNumber -= GetTotalContentsPages();

            // Example: sketchless items A and B, then a sketched C, take 1, 1 and 2 pages, so
            // relative page 3 maps to C.
            int itemIndex = GetPageItemIndex(pageNumber);
            string itemIDForThisPage = PlayerData.currentSave.itemBookPagesOwned[itemIndex];
            if (!pageNumber.IsEven())
            {
                currentItemIndex = itemIndex;

                return InstantiateItemPageLeft(itemIDForThisPage);
            }
            else
            {
                //need to know if this is a single item page or double item page
                return InstantiateItemPageRight(itemIDForThisPage, IsPartOfDoublePage(pageNumber));
            }
        }

        pageNumber = pageNumber - GetTotalContentsPages() - GetTotalMainPages();

        Debug.Log($"Add index page {pageNumber}");
        if (!pageNumber.IsEven())
        {
            // Larger than any item index, so GetCurrentPageIndex returns it as is.
            currentItemIndex = PlayerData.currentSave.itemBookPagesOwned.Count + 1000;
            currentPageItemData = null;
            return InstantiateIndexPageLeft(pageNumber);
        }
        else
        {
            return InstantiateIndexPageRight(pageNumber);
        }
    }

    private GameObject InstantiateContentsPageLeft(int pageNumber)
    {
        ItemBookContentsPage itemBookContentsPageLeft = Instantiate(contentsPageLeftPrefab, pageContainer);
        itemBookContentsPageLeft.BuildPage(this, pageNumber);
        return itemBookContentsPageLeft.gameObject;
    }

    private GameObject InstantiateContentsPageRight(int pageNumber)
    {
        ItemBookContentsPage itemBookContentsPageLeft = Instantiate(contentsPageRightPrefab, pageContainer);
        itemBookContentsPageLeft.BuildPage(this, pageNumber);
        return itemBookContentsPageLeft.gameObject;
    }

    private GameObject InstantiateItemPageLeft(string itemIDForThisPage)
    {
        ItemBookPageLeft itemBooksItemPageLeft = Instantiate(pageLeftPrefab, pageContainer);
        currentPageItemData = allItems.GetItemByID(itemIDForThisPage);
        itemBooksItemPageLeft.BuildPage(currentPageItemData, index, this);
        return itemBooksItemPageLeft.gameObject;
    }

    private GameObject InstantiateItemPageRight(string itemIDForThisPage, bool isPartOfDoublePage)
    {
        // A two-page item gets the right-page prefab. A one-page item on an even page uses the
        // text prefab.
        if (isPartOfDoublePage)
        {
            ItemData itemData = allItems.GetItemByID(itemIDForThisPage);
            ItemBookPageRight itemBooksItemPageRight = Instantiate(pageRightPrefab, pageContainer);
            itemBooksItemPageRight.BuildPage(itemData);
            return itemBooksItemPageRight.gameObject;
        }

        //Page with text on right
        {
            ItemBookPageLeft itemBooksItemPageLeft = Instantiate(pageRightWithTextPrefab, pageContainer);
            itemBooksItemPageLeft.BuildPage(allItems.GetItemByID(itemIDForThisPage), index, this);
            return itemBooksItemPageLeft.gameObject;
        }
    }

    private GameObject InstantiateIndexPageLeft(int pageNumber)
    {
        ItemBookIndexPage indexPage = Instantiate(indexPageLeftPrefab, pageContainer);
        indexPage.BuildPage(this, indexSetup, pageNumber);

        //Disable the trigger that tells the players to look in the book for more info about the item!
        //This is if they haven't already looked through their notebook!
        if (trigger_MoonHeartIndexHint.IsSet())
            trigger_MoonHeartIndexHint.UnSet();

        return indexPage.gameObject;
    }

    private GameObject InstantiateIndexPageRight(int pageNumber)
    {
        ItemBookIndexPage indexPage = Instantiate(indexPageRightPrefab, pageContainer);
        indexPage.BuildPage(this, indexSetup, pageNumber);
        return indexPage.gameObject;
    }

    public void GoToItemPage(ItemData itemData)
    {
        // Same page formula as GetCurrentPageIndex, followed by an animated turn.
        int page = GetTotalContentsPages() + GetTotalPagesBeforeItem(itemData) + 1;
        if (page.IsEven())
            page--;

        pageTurner.GoToPage(page);
    }

    public void GoToIndexPage(IndexedTerm term)
    {
        // Rounds down to the spread's left page, then offsets past the earlier sections. Example:
        // index page 4 becomes 3, and with a first index page of 11 the target is 13.
        int page = indexSetup.GetPageNumberForTerm(term);
        if (page.IsEven())
            page--;

        pageTurner.GoToPage(GetFirstIndexPageNumber() - 1 + page);
    }

    /// <summary>
    /// Each item's span depends on the running total, so the items are summed in order.
    /// </summary>
    public override int GetTotalMainPages()
    {
        int totalPages = 0;

        for (int i = 0; i < PlayerData.currentSave.itemBookPagesOwned.Count; i++)
        {
            totalPages += GetDoubleOrSinglePage(i, totalPages);
        }

        return totalPages;
    }

    private int GetTotalPagesBeforeItem(ItemData itemData)
    {
        int itemIndex = PlayerData.currentSave.GetItemBookPageIndex(itemData);

        int totalPages = 0;
        for (int i = 0; i < itemIndex; i++)
        {
            totalPages += GetDoubleOrSinglePage(i, totalPages);
        }

        return totalPages;
    }

    /// <summary>
    /// An item with a sketch takes two pages. An item without one takes one page when the running
    /// total is odd, filling a right page, or when the next item also lacks a sketch, so the two
    /// share a spread. Otherwise it takes a whole spread.
    /// </summary>
    private int GetDoubleOrSinglePage(int i, int totalSinglePages)
    {
        //if this item has no image, than its a single page. If it has an image, it might have a blank space instead so need to check the next one up
        if (allItems.GetItemByID(PlayerData.currentSave.itemBookPagesOwned[i]).sketch == null)
        {
            if (!totalSinglePages.IsEven())
                return 1;
            else if (i < PlayerData.currentSave.itemBookPagesOwned.Count - 1 && allItems.GetItemByID(PlayerData.currentSave.itemBookPagesOwned[i + 1]).sketch == null)
                return 1;
        }

        return 2;
    }

    /// <summary>
    /// Finds the item whose span covers the relative page. Pages past the end map to the last item.
    /// </summary>
    private int GetPageItemIndex(int pageNumber)
    {
        int totalSinglePages = 0;
        for (int i = 0; i < PlayerData.currentSave.itemBookPagesOwned.Count; i++)
        {
            totalSinglePages += GetDoubleOrSinglePage(i, totalSinglePages);
            if (totalSinglePages >= pageNumber)
                return i;
        }

        return PlayerData.currentSave.itemBookPagesOwned.Count - 1;
    }

    /// <summary>
    /// Reports whether the covering item takes two pages, and returns true when no item covers the
    /// page.
    /// </summary>
    private bool IsPartOfDoublePage(int pageNumber)
    {
        int totalSinglePages = 0;
        for (int i = 0; i < PlayerData.currentSave.itemBookPagesOwned.Count; i++)
        {
            int pagesForThisItem = GetDoubleOrSinglePage(i, totalSinglePages);
            totalSinglePages += pagesForThisItem;
            if (totalSinglePages >= pageNumber)
                return pagesForThisItem == 2;
        }

        //Default to true I guess
        return true;
    }

    public override int GetTotalPages()
    {
        return GetTotalContentsPages() + GetTotalMainPages() + GetTotalIndexPages();
    }

    /// <summary>
    /// Rounded up to an even count, so the items start on an odd page. Example: 7 items at 3 per
    /// page need 3 pages, raised to 4.
    /// </summary>
    public override int GetTotalContentsPages()
    {
        int itemsPerPage = contentsPageLeftPrefab.itemsPerPage;
        int totalPages = Mathf.CeilToInt((float)PlayerData.currentSave.itemBookPagesOwned.Count / itemsPerPage);
        if (totalPages % 2 != 0)
            totalPages++;
        return totalPages;
    }

    public int GetTotalIndexPages()
    {
        return indexSetup.GetTotalPages();
    }
}
