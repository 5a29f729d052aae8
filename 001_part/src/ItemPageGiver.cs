/*
 * Records item-book pages. The item book is remembered from Item.onFoundItemBook. GiveItemPages
 * records each page in the save and raises onItemPageAdded with that page's index. It then shows a
 * single NewPage overlay for all the items, and that overlay's exit is relayed as onExited.
 */
using System;
using UnityEngine;

public class ItemPageGiver : MonoBehaviour
{
    //Refs-------------------------------
    [SerializeField] private BackgroundBlurSetter backgroundBlur;
    [SerializeField] private AllItems allItems;
    [SerializeField] private Transform overlayContainer;
    [SerializeField] private NewPage newPagePrefab;

    //Events-----------------------------
    public event Action onExited;
    public static event Action onEnteredOverlay;
    public static event Action<int> onItemPageAdded;
    public static event Action onItemPageUpdated;

    //Misc---------------------------
    private Item itemBook;
    
    private void OnEnable()
    {
        Item.onFoundItemBook += OnFoundItemBook;
    }

    private void OnDisable()
    {
        Item.onFoundItemBook -= OnFoundItemBook;
    }

    private void OnFoundItemBook(Item _itemBook)
    {
        itemBook = _itemBook;
    }

    /// <summary>
    /// Static, so other code can raise onItemPageUpdated without holding an instance.
    /// </summary>
    public static void OnPageTicked()
    {
        onItemPageUpdated?.Invoke();
    }

    public void GiveItemPages(ItemData[] itemsData)
    {
        for (int i = 0; i < itemsData.Length; i++)
        {
            PlayerData.currentSave.OnItemBookPageCollected(itemsData[i].ID, allItems);

            int pageIndex = PlayerData.currentSave.GetItemBookPageIndex(itemsData[i]);
            onItemPageAdded?.Invoke(pageIndex);
        }

        // One overlay is created after the loop, whatever the number of items.
        NewPage newPage = Instantiate(newPagePrefab, overlayContainer);
        newPage.transform.localPosition = new Vector3(0, 0, 50);
        newPage.GetComponent<Canvas>().worldCamera = Camera.main;

        newPage.Init(backgroundBlur, itemsData, itemBook);
        newPage.onExited += OnExitedNewPage;

        onEnteredOverlay?.Invoke();
    }

    private void OnExitedNewPage()
    {
        if (onExited != null)
        {
            onExited();
        }
    }
}
