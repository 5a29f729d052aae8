using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A plant on the older shop's shelves. It can be dragged onto a plant slot; dropped anywhere else
/// it returns to its place on the shelf. Its label shows the name the player gave it.
/// </summary>
public class Plant : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static event Action<Plant> onStartedDragging;
    public static event Action<Plant> onStoppedDragging;

    [SerializeField] private PlantLabel label;
    [SerializeField] private CanvasGroup canvasGroup;

    public PlantData plantData { get; private set; }
    public PlantSlot currentSlot { get; private set; }

    private Transform shelf;
    private Vector3 shelfPos;
    private Transform dragParent;

    /// <summary>
    /// Places the plant on its shelf and shows its shelf sketch.
    /// </summary>
    public void Init(PlantData _plantData, Transform _shelf, Vector3 localShelfPos, Transform _dragParent)
    {
        plantData = _plantData;
        shelf = _shelf;
        shelfPos = localShelfPos;
        dragParent = _dragParent;

        transform.SetParent(shelf, false);
        transform.localPosition = shelfPos;
        Instantiate(plantData.small, transform);

        OnUpdatedLabel();
    }

    public void OnUpdatedLabel()
    {
        SavedPlant savedPlant = PlayerData.instance.GetSavedPlant(plantData.plantID);
        bool hasLabel = savedPlant != null && !string.IsNullOrEmpty(savedPlant.label);

        label.gameObject.SetActive(hasLabel);
        if (hasLabel)
            label.UpdateLabel(savedPlant.label);
    }

    public void PlaceInSlot(PlantSlot slot)
    {
        currentSlot = slot;
        LeanTween.cancel(gameObject);
        transform.SetParent(slot.transform, false);
        transform.localPosition = Vector3.zero;
    }

    public void ReturnToShelf()
    {
        currentSlot = null;
        transform.SetParent(shelf, true);
        LeanTween.cancel(gameObject);
        LeanTween.moveLocal(gameObject, shelfPos, 0.3f).setEase(LeanTweenType.easeOutCubic);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.putPlantAway);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Taking the plant out of a slot frees the slot without sending the plant home.
        if (currentSlot != null)
        {
            PlantSlot slot = currentSlot;
            currentSlot = null;
            slot.ReleaseCurrentPlant();
        }

        LeanTween.cancel(gameObject);
        transform.SetParent(dragParent, true);
        transform.SetAsLastSibling();
        if (canvasGroup != null)
            canvasGroup.blocksRaycasts = false;

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.getItemOut);
        onStartedDragging?.Invoke(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(dragParent as RectTransform, eventData.position, eventData.pressEventCamera, out worldPos))
            transform.position = worldPos;
    }

    /// <summary>
    /// A slot that accepted the drop has already taken the plant; otherwise it goes home.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (canvasGroup != null)
            canvasGroup.blocksRaycasts = true;

        if (currentSlot == null)
            ReturnToShelf();

        onStoppedDragging?.Invoke(this);
    }
}
