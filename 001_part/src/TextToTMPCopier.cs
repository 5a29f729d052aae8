/*
 * Component with no fields or methods of its own.
 */
using UnityEngine;

using TMPro;

using NormeRio.Localization;

public class TextToTMPCopier : MonoBehaviour
{
}
