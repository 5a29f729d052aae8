using UnityEngine;
using UnityEngine.EventSystems;
using SRF;
using Spine.Unity;
using Spine;
using SRF.Components;

/// <summary>
/// Holds no code; it serves only as a component marker.
/// </summary>
public class DragContainer : MonoBehaviour
{
   
}
