using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A desk slot holding at most one DeskItem, with its appearance greyed or hidden while the slot is
/// occupied.
/// </summary>
public class ItemSlot : MonoBehaviour
{
    public bool enlarge;
    public bool hideSlotWhenOccupied;
    public GameObject visibleElements;
    public RectTransform[] visibleElementsIndividual;

    public DeskItem currentItem
    {
        get; private set;
    }

    public bool isOccupied
    {
        get
        {
            return currentItem != null;
        }
    }

    /// <summary>
    /// Only colours are reset, and only when the slot is empty, so an occupied slot keeps its grey.
    /// </summary>
    public void ResetVisible()
    {
        if (currentItem == null)
        {
            for (int i = 0; i < visibleElementsIndividual.Length; i++)
            {
                LeanTween.cancel(visibleElementsIndividual[i]);
                LeanTween.color(visibleElementsIndividual[i], Color.white, 0.1f);
            }
        }
    }

    public void AcceptPlant(DeskItem item)
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.addPlantToSlot);

        // A slot keeps one item; the old one is released first so its visuals reset before the new
        // item is taken.
        if (currentItem != null)
        {
            ReleaseCurrentPlant();
        }

        currentItem = item;

        // reparent plant to this
        var rt = item.GetComponent<RectTransform>();
        // worldPositionStays is false, so the item takes the slot's local space and is then
        // centred.
        rt.SetParent(transform, false);
        rt.localPosition = Vector3.zero;

        float scale = 1.1f;
        // Scales to 110% and back once over 0.1 s each way, as feedback.
        LeanTween.scale(gameObject, new Vector3(scale, scale, scale), 0.1f).setLoopPingPong(1);

        for (int i = 0; i < visibleElementsIndividual.Length; i++)
        {
            LeanTween.cancel(visibleElementsIndividual[i]);
            LeanTween.color(visibleElementsIndividual[i], Color.gray, 0.3f);
        }

        if (hideSlotWhenOccupied)
        {
            visibleElements.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the item without tweening colours back, unlike ReleaseCurrentPlant.
    /// </summary>
    public void Empty()
    {
        currentItem = null;
        if (hideSlotWhenOccupied)
        {
            visibleElements.SetActive(true);
        }
    }

    public void ReleaseCurrentPlant()
    {
        if (currentItem != null)
        {
            if (hideSlotWhenOccupied)
            {
                visibleElements.SetActive(true);
            }


            currentItem = null;


            for (int i = 0; i < visibleElementsIndividual.Length; i++)
            {
                LeanTween.cancel(visibleElementsIndividual[i]);
                LeanTween.color(visibleElementsIndividual[i], Color.white, 0.5f);
            }
        }
    }
}
