/*
 * Moves this object each frame to the world position of a transform or of the input pointer, plus
 * an offset. It either snaps there or eases there when smoothing is on. Each frame the easing
 * covers speed * deltaTime of the remaining distance; for example, 10 * 0.016 covers 16%. The
 * clamps stop it overshooting on long frames. With no target and mouse mode off, the object stays
 * where it is.
 */
using UnityEngine;
using NaughtyAttributes;

public class TargetFollower : MonoBehaviour
{
    [SerializeField] private bool mouseIsTarget;
    [SerializeField][HideIf("mouseIsTarget")] private Transform target;
    [SerializeField] private Vector2 offset = Vector2.zero;
    public Vector3 targetWorldPos
    {
        get
        {
            Vector3 worldPos;

            if (mouseIsTarget)
            {
                worldPos = Utilities.InputPos();
            }
            else
            {
                worldPos = target.position;
            }

            return worldPos + (Vector3)offset;
        }
    }

    public bool smoothMovement;
    [SerializeField][ShowIf("smoothMovement")] private float speed = 10f;

    public void EnableSmoothMovement()
    {
        smoothMovement = true;
    }

    /// <summary>
    /// The offset is set first, so the immediate reposition done by SetTarget already uses it.
    /// </summary>
    public void SetTarget(Transform newTarget, Vector2 newOffset)
    {
        offset = newOffset;
        SetTarget(newTarget);
    }

    public void SetTarget(Transform newTarget)
    {
        mouseIsTarget = false;
        target = newTarget;
        SetPosition();
    }

    /// <summary>
    /// Clearing the transform keeps the null check in SetPosition from stopping the mouse mode.
    /// </summary>
    public void SetTargetToMouse()
    {
        target = null;
        mouseIsTarget = true;
        SetPosition();
    }

    private void Update()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        if (target == null && !mouseIsTarget)
        {
            return;
        }

        Vector3 newPos = targetWorldPos;

        if (smoothMovement)
        {
            Vector3 dist = newPos - transform.position;
            Vector3 move = dist * speed * Time.deltaTime;

            if (dist.x < 0)
                move.x = Mathf.Clamp(move.x, dist.x, 0);
            else
                move.x = Mathf.Clamp(move.x, 0, dist.x);

            if (dist.y < 0)
                move.y = Mathf.Clamp(move.y, dist.y, 0);
            else
                move.y = Mathf.Clamp(move.y, 0, dist.y);

            newPos = transform.position + move;
        }

        transform.position = newPos;
    }
}
