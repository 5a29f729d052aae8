/*
 * Bobs a child transform up and down each frame by sin(bounceTime) times frame time times
 * displacement, giving a sine-shaped oscillation. With bounceSpeed 2 and displacement 10, one
 * cycle takes π seconds and the travel from peak to trough is 2 × 10 / 2 = 10 units.
 */
using UnityEngine;

public class Levitation : MonoBehaviour
{
    [SerializeField] private Transform levitatingElement;
    [SerializeField] private Transform equilibriumPoint;

    private float displacement = 10;
    private float speed = 400;
    private float maxMomentum = 1;

    private Vector3 momentum;
    private Vector3 prevPos;

    private float bounceSpeed;
    private float bounceTime;

    private float minBounceSpeed = 2;


    private void Awake()
    {
        bounceTime = 0;
        bounceSpeed = minBounceSpeed;

        momentum = Vector3.zero;
        prevPos = levitatingElement.position;
    }
    void Update()
    {
        var levPos = levitatingElement.localPosition;
        bounceTime += Time.deltaTime * bounceSpeed;
        levPos.y += Time.deltaTime * Mathf.Sin(bounceTime) * displacement;
        levitatingElement.localPosition = levPos;
    }
}
