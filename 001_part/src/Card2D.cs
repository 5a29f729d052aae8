/*
 * Unity component holding an inspector-assigned reference to the card's front object.
 */
using UnityEngine;

public class Card2D : MonoBehaviour
{
    [SerializeField] GameObject cardFront;
}
