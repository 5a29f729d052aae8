/*
 * Tilts this object around z like a damped pendulum driven by its own horizontal motion, so moving
 * sideways makes it swing and then settle back upright.
 */
using UnityEngine;

public class Liquid : MonoBehaviour
{
    private float zRotMax = 60;
    private float damping = 0.98f;

    private float prevX;

    private float zRot;
    private float _dt = 1f;
    private int _length = 50;
    private float highPoint;
    private float xVel;
    private float potential;

    private float _angle;
    private float _angleAccel;
    private float _angleVelocity;

    void Awake()
    {
        prevX = transform.position.x;
    }

    void Update()
    {
        var distance = (transform.position.x - prevX);

        // The restoring pull is -0.3924 times sin(angle), and motion pushes against the direction
        // of travel. For example, moving 0.1 units right in a 0.02 s frame subtracts 0.025.
        _angleAccel = (-9.81f * 2 / _length) * Mathf.Sin(_angle);
        _angleAccel -= ((0.005f * distance) / Time.deltaTime);

        _angleVelocity += _angleAccel * Time.deltaTime;
        _angle += _angleVelocity;
        
        var delta = transform.eulerAngles;

        // Converts radians to degrees. The tilt is capped at ±60°, and the swing stops dead at the
        // cap.
        zRot = 57.29578f * _angle;

        if (zRot > zRotMax)
        {
            zRot = zRotMax;
            _angleVelocity = 0f;
        }
        else if (zRot < -zRotMax)
        {
            zRot = -zRotMax;
            _angleVelocity = 0f;
        }

        delta.z = zRot;

        transform.eulerAngles = delta;

        _angleVelocity *= damping;

        prevX = transform.position.x;
    }
}
