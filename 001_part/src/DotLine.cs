/*
 * A serializable group of transforms, editable as a field in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class DotLine
{
    public Transform[] positions;
}
