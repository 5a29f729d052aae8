/*
 * Empty PropertyAttribute subclass, usable to tag serialized fields for a property drawer.
 */
using UnityEngine;

public class ScriptableObjectIdAttribute : PropertyAttribute
{
}
