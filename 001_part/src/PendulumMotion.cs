/*
 * Swings the object around z like a damped pendulum. It is nudged at random on enable or by the
 * mouse, and pushed against its own horizontal movement.
 */
using UnityEngine;

/// <summary>
/// Simulates a real pendulum and provides some extra utilities.
/// </summary>
public class PendulumMotion : MonoBehaviour
{
    [SerializeField]
    bool reactToMouse = true;
    [SerializeField]
    float damping = 0.98f;

    float zRotMax = 5;
    float maxDamping = 0.4f;
    float prevX;

    float zRot;
    float _angle;
    float _angleAccel;
    float _angleVelocity;
    float _dt = 1;
    int _length = 100;

    private void OnEnable()
    {
        prevX = transform.position.x;

        _angle = 0;
        transform.eulerAngles = Vector3.zero;
        _angleVelocity = 0;
        Nudge();
    }
    public void NudgeWithMouse()
    {
        if (!reactToMouse)
        {
            return;
        }
        Nudge();
    }
    void Nudge()
    {
        _angleVelocity += Random.Range(-0.002f, 0.002f);
    }
    private void Update()
    {
        float posDelta = transform.position.x - prevX;
        // pendulum accelerates in the opposite direction to change in pos
        _angleAccel = (-19.62f / _length) * Mathf.Sin(_angle);
        // Extra acceleration against horizontal velocity, measured as this frame's x change over
        // Time.deltaTime, so moving right pushes the angle negative.
        _angleAccel -= 0.005f * (posDelta / Time.deltaTime);
        _angleVelocity += _angleAccel * Time.deltaTime;
        _angle += _angleVelocity;

        Vector3 v = transform.eulerAngles;
        // 57.29578 converts radians to degrees. Past ±5 degrees, any velocity still heading
        // outward is cut to 40%; for example, _angle 0.1 gives about 5.73 degrees, so a positive
        // velocity is multiplied by 0.4.
        zRot = 57.29578f * _angle;
        if (zRot > zRotMax)
        {
            if (_angleVelocity > 0)
            {
                _angleVelocity *= maxDamping;
            }
        }
        else
        if (zRot < -zRotMax)
        {
            if (_angleVelocity < 0)
            {
                _angleVelocity *= maxDamping;
            }
        }
        v.z = zRot;
        transform.eulerAngles = v;
        _angleVelocity *= damping;
        prevX = transform.position.x;
    }
}
