using UnityEngine;

public class ModeTracker : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all callers. Changes send no notification, so readers such as
    /// Map.Update poll it.
    /// </summary>
    public static Mode currentMode { get; private set; }

    public static void ChangeMode(Mode mode)
    {
        currentMode = mode;
    }
}
