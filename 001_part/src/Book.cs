using UnityEngine;

/// <summary>
/// Base of the inspectable books: builds the two pages of the current spread on demand and renders
/// a page into a texture for the page-turn animation. Subclasses decide how many pages there are and
/// what each page shows.
/// </summary>
public abstract class Book : MonoBehaviour
{
    /// <summary>
    /// Key under which the save remembers the page this book was left open at.
    /// </summary>
    public string bookID;

    [SerializeField] protected Transform pageContainer;
    [SerializeField] protected BookPageTurner pageTurner;
    [SerializeField] private Camera pageCamera;

    public GameObject pageLeft { get; private set; }
    public GameObject pageRight { get; private set; }

    public abstract int GetTotalMainPages();
    public abstract int GetTotalContentsPages();
    public abstract int GetTotalPages();
    public abstract GameObject InstantiatePage(int pageNumber);

    /// <summary>
    /// Opens the turner on the first spread, then moves to the page saved for this book when it
    /// still exists.
    /// </summary>
    public virtual void Start()
    {
        pageTurner.Init(this);

        int savedPage = PlayerData.currentSave.GetCurrentPage(bookID);
        if (savedPage > 1 && savedPage <= GetTotalPages())
            pageTurner.GoToPageInstant(savedPage);
    }

    /// <summary>
    /// The left page of the current spread, or -1 when the book has no page it must stay on.
    /// </summary>
    public virtual int GetCurrentPageIndex()
    {
        return -1;
    }

    /// <summary>
    /// Index pages follow the contents and main pages.
    /// </summary>
    public int GetFirstIndexPageNumber()
    {
        return GetTotalContentsPages() + GetTotalMainPages() + 1;
    }

    /// <summary>
    /// Replaces the shown spread with the pages leftPageNumber and the one after it. Old pages are
    /// hidden at once, so they never show in a render before they are destroyed.
    /// </summary>
    public void UpdatePages(int leftPageNumber)
    {
        for (int i = pageContainer.childCount - 1; i >= 0; i--)
        {
            GameObject oldPage = pageContainer.GetChild(i).gameObject;
            oldPage.SetActive(false);
            Destroy(oldPage);
        }

        pageLeft = InstantiatePage(leftPageNumber);
        pageRight = InstantiatePage(leftPageNumber + 1);
    }

    /// <summary>
    /// Renders only the given page through the page camera into renderTexture. A missing page
    /// renders as blank paper.
    /// </summary>
    public RenderTexture GetPageTexture(RenderTexture renderTexture, GameObject page)
    {
        bool leftWasActive = pageLeft != null && pageLeft.activeSelf;
        bool rightWasActive = pageRight != null && pageRight.activeSelf;

        if (pageLeft != null) pageLeft.SetActive(pageLeft == page);
        if (pageRight != null) pageRight.SetActive(pageRight == page);

        pageCamera.targetTexture = renderTexture;
        pageCamera.Render();
        pageCamera.targetTexture = null;

        if (pageLeft != null) pageLeft.SetActive(leftWasActive);
        if (pageRight != null) pageRight.SetActive(rightWasActive);

        return renderTexture;
    }
}
