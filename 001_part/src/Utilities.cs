using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Random = UnityEngine.Random;

/// <summary>
/// Pointer position and UI raycast helpers, and a few small shared routines.
/// </summary>
public static class Utilities
{
    public static void SetObjectsActive(GameObject[] objects, bool active)
    {
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(active);
        }
    }

    /// <summary>
    /// The pointer in screen pixels. The software cursor writes its position into the mouse too,
    /// so this follows gamepad and touch as well.
    /// </summary>
    public static Vector2 InputScreenPos()
    {
        return Mouse.current.position.ReadValue();
    }

    /// <summary>
    /// The pointer in world space, at distance z from the main camera.
    /// </summary>
    public static Vector2 InputPos(float z = 0f)
    {
        Vector3 screenPos = InputScreenPos();
        screenPos.z = z;
        return Camera.main.ScreenToWorldPoint(screenPos);
    }

    public static Vector2 WorldToScreenPos(Vector3 worldPos)
    {
        return Camera.main.WorldToScreenPoint(worldPos);
    }

    /// <summary>
    /// The angle in degrees of point as seen from centre, anticlockwise from the right.
    /// </summary>
    public static float GetAngle(Vector2 point, Vector2 centre)
    {
        return Mathf.Atan2(point.y - centre.y, point.x - centre.x) * Mathf.Rad2Deg;
    }

    public static float RandomPlusOrMinusOne()
    {
        return Random.value < 0.5f ? -1f : 1f;
    }

    /// <summary>
    /// The UI object drawn on top under the pointer, or null.
    /// </summary>
    public static GameObject GetTopmostItemUnderMouse()
    {
        List<RaycastResult> results = RaycastAt(InputScreenPos());
        return results.Count > 0 ? results[0].gameObject : null;
    }

    /// <summary>
    /// The nearest T on or above the topmost object under the pointer that has one, or null.
    /// </summary>
    public static T GetClosestObjectUnderMouse<T>() where T : Component
    {
        return GetFirst<T>(RaycastAt(InputScreenPos()), null);
    }

    /// <summary>
    /// Goes down the raycast hits under the pointer from the top and returns the first T found on a
    /// hit or its parents that ignore does not reject. ignore gets the T, the hit's index and all
    /// hits.
    /// </summary>
    public static T GetFirstItemUnderMouse<T>(Func<T, int, List<RaycastResult>, bool> ignore = null) where T : Component
    {
        return GetFirst(RaycastAt(InputScreenPos()), ignore);
    }

    /// <summary>
    /// As GetFirstItemUnderMouse, at a world position instead of the pointer.
    /// </summary>
    public static T GetFirstItemAtPosition<T>(Vector3 worldPos, Func<T, int, List<RaycastResult>, bool> ignore = null) where T : Component
    {
        return GetFirst(RaycastAt(WorldToScreenPos(worldPos)), ignore);
    }

    private static T GetFirst<T>(List<RaycastResult> results, Func<T, int, List<RaycastResult>, bool> ignore) where T : Component
    {
        for (int i = 0; i < results.Count; i++)
        {
            T found = results[i].gameObject.GetComponentInParent<T>();
            if (found != null && (ignore == null || !ignore(found, i, results)))
            {
                return found;
            }
        }
        return null;
    }

    private static List<RaycastResult> RaycastAt(Vector2 screenPos)
    {
        List<RaycastResult> results = new List<RaycastResult>();
        PointerEventData pointerData = new PointerEventData(EventSystem.current) { position = screenPos };
        EventSystem.current.RaycastAll(pointerData, results);
        return results;
    }
}
