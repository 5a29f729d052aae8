using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A slot that holds one plant dropped on it, for the lab, the viewer, map events and shrines. It
/// accepts plants, elixirs or both; a second plant sends the first one home.
/// </summary>
public class PlantSlot : MonoBehaviour, IDropHandler
{
    public bool allowsPlants = true;
    public bool allowsElixirs;

    [SerializeField] private GameObject visuals_PlantSlot;
    [SerializeField] private GameObject visuals_ElixirSlot;

    public Plant currentPlant { get; private set; }

    public bool isOccupied => currentPlant != null;

    public void OnDrop(PointerEventData eventData)
    {
        Plant plant = eventData.pointerDrag != null ? eventData.pointerDrag.GetComponent<Plant>() : null;
        if (plant != null)
            AcceptPlant(plant);
    }

    public bool AcceptPlant(Plant plant)
    {
        bool isElixir = plant.plantData is ElixirData;
        if ((isElixir && !allowsElixirs) || (!isElixir && !allowsPlants))
            return false;

        if (currentPlant != null)
            ReleaseCurrentPlant();

        currentPlant = plant;
        plant.PlaceInSlot(this);

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.addPlantToSlot);
        return true;
    }

    /// <summary>
    /// Sends the plant back to its shelf, unless it has already been picked up out of the slot.
    /// </summary>
    public void ReleaseCurrentPlant()
    {
        if (currentPlant == null)
            return;

        Plant plant = currentPlant;
        currentPlant = null;

        if (plant.currentSlot == this)
            plant.ReturnToShelf();
    }

    public void SetSlotType(bool isElixirSlot)
    {
        if (visuals_PlantSlot != null) visuals_PlantSlot.SetActive(!isElixirSlot);
        if (visuals_ElixirSlot != null) visuals_ElixirSlot.SetActive(isElixirSlot);
    }
}
