/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

using UnityEngine.Localization;

public class DynamicSelectable : MonoBehaviour

{
    
}
