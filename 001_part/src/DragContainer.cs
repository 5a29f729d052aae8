/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using Spine;

public class DragContainer : MonoBehaviour
{
   
}
