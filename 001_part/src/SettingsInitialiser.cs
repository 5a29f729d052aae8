/*
 * An empty component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using NormeRio.Localization;

public class SettingsInitialiser : MonoBehaviour
{
    
}
