/*
 * Holds the ordered DotLine sequence that DotPlacementHandler walks through one line at a time.
 */
using UnityEngine;

public class DotLines : MonoBehaviour
{
    public DotLine[] lineSequence;
}
