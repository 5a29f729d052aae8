/*
 * Empty MonoBehaviour with no fields, methods or behaviour of its own.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Animancer;
public class ClickToPlaceAntidote : MonoBehaviour
{

}
