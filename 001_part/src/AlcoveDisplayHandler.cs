using UnityEngine;

/// <summary>
/// Watches the shop's alcove displays: an alcove counts as active while its display object is
/// shown, and the first active one is the current alcove, whose size the shelving uses.
/// </summary>
public class AlcoveDisplayHandler : MonoBehaviour
{
    [SerializeField] private RectTransform[] alcoves;

    public bool alcoveIsActive => GetActiveAlcove() != null;

    /// <summary>
    /// The active alcove's rectangle, or an empty one when no alcove is shown.
    /// </summary>
    public Rect currentAlcove
    {
        get
        {
            RectTransform alcove = GetActiveAlcove();
            return alcove != null ? alcove.rect : new Rect();
        }
    }

    private RectTransform GetActiveAlcove()
    {
        for (int i = 0; i < alcoves.Length; i++)
        {
            if (alcoves[i].gameObject.activeInHierarchy)
                return alcoves[i];
        }

        return null;
    }
}
