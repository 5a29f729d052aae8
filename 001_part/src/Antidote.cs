/*
 * Empty MonoBehaviour; PoisonParticle instantiates a prefab referenced through this component
 * type.
 */
using UnityEngine;
using Spine.Unity;
using Animancer;
public class Antidote : MonoBehaviour
{

}
