using UnityEngine;

/// <summary>
/// The older settings overlay that holds the settings tab selectors.
/// </summary>
public class SettingsOverlay : MonoBehaviour
{
}
