/*
 * Keeps a static list of overlay objects and reports whether any listed object is currently active
 * in the hierarchy; Awake resets the list, and it is also created lazily when first needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class OverlayManager : MonoBehaviour
{
    static List<GameObject> activeOverlays;
    private void Awake()
    {
        activeOverlays = new List<GameObject>();
    }
    public static void OnOverlayAdded(GameObject gameObject)
    {
        if (activeOverlays == null)
        {
            activeOverlays = new List<GameObject>();
        }
        // Duplicates are kept, so an object added twice needs two OnOverlayRemoved calls to leave
        // the list.
        activeOverlays.Add(gameObject);
    }
    public static void OnOverlayRemoved(GameObject gameObject)
    {
        if (activeOverlays.Contains(gameObject))
        {
            activeOverlays.Remove(gameObject);
        }
    }
    public static bool IsOverlayActive()
    {
        if (activeOverlays == null)
        {
            activeOverlays = new List<GameObject>();
        }
        for (int i = 0; i < activeOverlays.Count; i++)
        {
            if (activeOverlays[i].activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }
}
