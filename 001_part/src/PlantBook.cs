/*
 * Listens for its desk item's clicks only while enabled and turns each one into an open, page-turn
 * or close step. spreadIndex is the spread in view. Every page shown is rendered afresh from plant
 * data through the page texture creator, or is the empty page when there is no plant for it.
 */
using UnityEngine;

/// <summary>
/// The older plant book on the desk. Clicking opens it at the first spread of owned pages, further
/// clicks turn the spreads and close it after the last one. A marker shows while a new page is
/// unread.
/// </summary>
public class PlantBook : MonoBehaviour
{
    [SerializeField] private BookAnim bookAnim;
    [SerializeField] private PageTextureCreator pageTextureCreator;
    [SerializeField] private AllPlantData allPlants;
    [SerializeField] private GameObject newPageIndicator;
    [SerializeField] private Texture emptyPage;

    private DeskItem deskItem;
    private bool isOpen;
    private int spreadIndex;

    private void Awake()
    {
        deskItem = GetComponent<DeskItem>();
        newPageIndicator.SetActive(false);
    }

    private void OnEnable()
    {
        deskItem.onClickedCallback += OnClicked;
    }

    private void OnDisable()
    {
        deskItem.onClickedCallback -= OnClicked;
    }

    public void OnGotNewPage()
    {
        newPageIndicator.SetActive(true);
    }

    public void Close()
    {
        if (!isOpen)
            return;

        isOpen = false;
        // The close animation gets the current spread's two pages, rendered again.
        bookAnim.Close(GetPageTexture(spreadIndex * 2, true), GetPageTexture(spreadIndex * 2 + 1, false));
    }

    private void OnClicked(GameObject objectClicked)
    {
        if (!isOpen)
        {
            isOpen = true;
            spreadIndex = 0;
            newPageIndicator.SetActive(false);
            bookAnim.Open(GetPageTexture(0, true), GetPageTexture(1, false));
            return;
        }

        // Spread n shows pages 2n and 2n+1. With 3 owned pages, the second click moves to spread 1
        // (2 < 3) and the third click closes the book (4 >= 3). With no owned pages, the second
        // click closes it.
        if ((spreadIndex + 1) * 2 >= PlayerData.instance.bookPagesOwned.Count)
        {
            Close();
            return;
        }

        spreadIndex++;
        // Turning a spread swaps the textures on the open book's pages in place; no open or close
        // animation is called.
        bookAnim.page1.material.SetTexture("_MainTex", GetPageTexture(spreadIndex * 2, true));
        bookAnim.page2.material.SetTexture("_MainTex", GetPageTexture(spreadIndex * 2 + 1, false));
        SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.GetPageTurn(), 1f, Random.Range(0.8f, 1.2f));
    }

    private Texture GetPageTexture(int pageIndex, bool leftPage)
    {
        int plantID = PlayerData.instance.GetOwnedBookPagePlantIndexAt(pageIndex);
        // A negative ID gets the blank page texture and renders nothing.
        if (plantID < 0)
            return emptyPage;

        PlantData plantData = allPlants.GetPlantByID(plantID);
        Sprite page = leftPage ? pageTextureCreator.GetPageSpriteLeft(plantData) : pageTextureCreator.GetPageSpriteRight(plantData);
        return page.texture;
    }
}
