using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A movable item on the older desk: letters, notes, clues, the map, the plant book, the viewer.
/// It is dragged between the desk's item areas and storage areas, remembers its place in the
/// save, and reports clicks to the components on it. Paper items open in the close-up view when
/// clicked; an envelope asks to be opened through the desk's letter popup.
/// </summary>
public class DeskItem : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public DeskItemType itemType;

    [SerializeField] private ItemData itemData;
    [SerializeField] private Image image_Tick;
    [SerializeField] private Image image_Item;
    [SerializeField] private Sprite sprite_Activated;

    public event Action<GameObject> onClickedCallback;

    public StorageArea currentStorageArea { get; private set; }
    public Vector3 prevTargetPos { get; private set; }

    private DeskItemTray currentTray;
    private StorageArea storageBeforeInspect;
    private Transform parentBeforeInspect;
    private Desk desk;
    private bool isDragging;

    private void Awake()
    {
        FindDesk();
    }

    /// <summary>
    /// An owned item goes back to the item area and position the save has for it.
    /// </summary>
    private void Start()
    {
        SavedDeskItem savedItem = itemData != null ? PlayerData.instance.GetSavedItem(GetItemID()) : null;
        if (savedItem != null && savedItem.localPos != null && desk != null && savedItem.parentID >= 0 && savedItem.parentID < desk.itemAreas.Length)
        {
            transform.SetParent(desk.itemAreas[savedItem.parentID], false);
            transform.localPosition = new Vector3(savedItem.localPos.x, savedItem.localPos.y, 0);
        }

        UpdateTick();
    }

    public int GetItemID()
    {
        return itemData != null ? itemData.itemID : -1;
    }

    public void SetItemData(ItemData _itemData)
    {
        itemData = _itemData;
        if (itemData is EnvelopeData envelopeData)
            GetComponent<Envelope>().Init(envelopeData);
    }

    /// <summary>
    /// Finishes a newly created item: its place is saved and it pops onto the desk.
    /// </summary>
    public void Ready()
    {
        FindDesk();
        SavePosition();
        UpdateTick();

        Vector3 scale = transform.localScale;
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, scale, 0.4f).setEase(LeanTweenType.easeOutBack);
    }

    public void SetTargetPos(Vector3 localPos)
    {
        prevTargetPos = localPos;
        LeanTween.cancel(gameObject);
        LeanTween.moveLocal(gameObject, localPos, 0.3f).setEase(LeanTweenType.easeOutCubic);
    }

    public void SetTray(DeskItemTray tray)
    {
        currentTray = tray;
    }

    public void RemoveFromTray()
    {
        if (currentTray != null)
        {
            DeskItemTray tray = currentTray;
            currentTray = null;
            tray.RemoveItem(this);
        }
    }

    public void SetStorageState(StorageArea storageArea)
    {
        currentStorageArea = storageArea;
    }

    /// <summary>
    /// The storage area and parent are remembered so the close-up view can return the item there.
    /// </summary>
    public void RemoveFromStorage()
    {
        storageBeforeInspect = currentStorageArea;
        parentBeforeInspect = transform.parent;
        currentStorageArea = null;
    }

    public void ReturnFromInspect()
    {
        if (storageBeforeInspect != null)
        {
            storageBeforeInspect.AddDeskItem(this, true);
        }
        else
        {
            transform.SetParent(parentBeforeInspect, true);
            OnResetParent(true);
        }

        storageBeforeInspect = null;
    }

    public void BringToFront()
    {
        transform.SetAsLastSibling();
    }

    public void BringToMainDesk()
    {
        if (desk == null || desk.itemAreas.Length == 0)
            return;

        RemoveFromTray();
        currentStorageArea = null;
        transform.SetParent(desk.itemAreas[0], true);
    }

    /// <summary>
    /// Called once the item is back in a desk item area.
    /// </summary>
    public void OnResetParent(bool save)
    {
        currentStorageArea = null;
        if (save)
            SavePosition();
    }

    public void OnActivatedMagicViewer()
    {
        if (image_Item != null && sprite_Activated != null)
            image_Item.sprite = sprite_Activated;
    }

    /// <summary>
    /// Ticks the item once a place it leads to has been visited.
    /// </summary>
    public void UpdateTick()
    {
        if (image_Tick == null || itemData == null)
            return;

        image_Tick.gameObject.SetActive(PlayerData.instance.ItemLeadsSomwhere(itemData) && PlayerData.instance.AreaHasBeenVisited(itemData));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isDragging)
            return;

        GameObject objectClicked = eventData.pointerCurrentRaycast.gameObject != null ? eventData.pointerCurrentRaycast.gameObject : gameObject;
        onClickedCallback?.Invoke(objectClicked);

        Envelope envelope = GetComponent<Envelope>();
        if (envelope != null && desk != null)
        {
            desk.letterOpenPopup.Init(envelope);
            desk.letterOpenPopup.gameObject.SetActive(true);
        }

        bool isPaper = itemType == DeskItemType.Letter || itemType == DeskItemType.Note || itemType == DeskItemType.Page || itemType == DeskItemType.Clue;
        if (isPaper && desk != null && desk.itemInspect != null && ModeTracker.currentMode != Mode.Explore)
            desk.itemInspect.AddItem(this);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        LeanTween.cancel(gameObject);

        bool wasStored = currentStorageArea != null;
        BringToMainDesk();
        BringToFront();

        if (wasStored)
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.getItemOut);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent as RectTransform, eventData.position, eventData.pressEventCamera, out worldPos))
            transform.position = worldPos;
    }

    /// <summary>
    /// Dropped on a storage area that takes this kind of item, it is stored there; anywhere else it
    /// stays on the desk where it was let go.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;

        GameObject target = eventData.pointerCurrentRaycast.gameObject;
        StorageArea storageArea = target != null ? target.GetComponentInParent<StorageArea>() : null;

        if (storageArea != null && storageArea.CanAdd(this))
        {
            storageArea.AddDeskItem(this);
        }
        else
        {
            OnResetParent(true);
        }
    }

    private void FindDesk()
    {
        if (desk == null)
            desk = GetComponentInParent<Desk>();
        if (desk == null)
            desk = FindObjectOfType<Desk>();
    }

    private void SavePosition()
    {
        if (desk == null || itemData == null)
            return;

        int areaID = Array.IndexOf(desk.itemAreas, transform.parent as RectTransform);
        if (areaID >= 0)
            PlayerData.instance.UpdateItemInfo(GetItemID(), transform.localPosition, areaID);
    }
}
