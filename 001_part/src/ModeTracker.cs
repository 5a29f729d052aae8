using System;
using UnityEngine;

/// <summary>
/// Tracks what the player is doing in the shop. SetMode tells listeners of every change and of
/// entering and leaving Explore; the older ChangeMode only sets the mode.
/// </summary>
public class ModeTracker : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all callers. ChangeMode sends no notification, so readers such as
    /// Map.Update poll it.
    /// </summary>
    public static Mode currentMode { get; private set; }

    public static event Action<Mode> onModeChanged;
    public static event Action<Map> onStartExploring;
    public static event Action onEndExploring;

    private void Awake()
    {
        currentMode = Mode.Default;
    }

    public static void ChangeMode(Mode mode)
    {
        currentMode = mode;
    }

    public static bool ModeIs(Mode mode)
    {
        return currentMode == mode;
    }

    /// <summary>
    /// map is the map to explore when entering Explore; null lets the listeners choose.
    /// </summary>
    public void SetMode(Mode mode, Map map = null)
    {
        Mode previousMode = currentMode;
        currentMode = mode;

        if (previousMode == Mode.Explore && mode != Mode.Explore)
        {
            onEndExploring?.Invoke();
        }
        else if (mode == Mode.Explore && previousMode != Mode.Explore)
        {
            onStartExploring?.Invoke(map);
        }

        onModeChanged?.Invoke(mode);
    }
}
