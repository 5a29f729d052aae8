/*
 * A per-control-scheme UI whose variants are plain Transforms, so any object can be swapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicUIGameObject : DynamicUI<Transform> { }
