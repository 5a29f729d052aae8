/*
 * Holds a reference to a 2D URP light and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class LightPulser : MonoBehaviour
{
    [SerializeField] private Light2D light2D;
}
