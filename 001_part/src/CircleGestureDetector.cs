/*
 * Detects a circle drawn with the pointer and fires onGestureDetected once. While tracking, Update
 * samples the input position into a sliding window of at most 30 points. IsCircle then checks that
 * the window's points keep one turning direction, span a roughly square box, stay near a common
 * radius and sweep more than 270 degrees. IsCircle may also drop the oldest point or clear the
 * window. The circle must keep passing for half a second before Trigger stops tracking and raises
 * the event.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircleGestureDetector : MonoBehaviour
{
    public event System.Action onGestureDetected;

    /// <summary>
    /// Minimum seconds between samples, unless the pointer jumps more than one unit.
    /// </summary>
    private float timeBetweenPoints = 0.1f;
    /// <summary>
    /// Largest allowed difference between width and height, as a fraction of the larger side.
    /// </summary>
    private float squarenessThreshhold = 0.6f;
    /// <summary>
    /// Fraction of the average radius that a point may stray from it.
    /// </summary>
    private float radiusTolerance = 0.8f;
    /// <summary>
    /// Seconds the window must keep passing as a circle before the event fires.
    /// </summary>
    private float waitForSuccess = 0.5f;
    
    private bool isTracking;
    private List<Vector2> points;
    private float timeSincePoint;
    private bool countingDown;
    private float successCountdown;

    private void Start()
    {

    }

    public void StartTracking()
    {
        Debug.Log("Start checking for circle gesture");
        isTracking = true;
        points = new List<Vector2>();
        timeSincePoint = 0f;
    }

    public void StopTracking()
    {
        isTracking = false;
    }

    private void Update()
    {
        if (!isTracking)
        {
            return;
        }
        timeSincePoint += Time.deltaTime;

        Vector2 pos = Utilities.InputPos();

        // First, log all the points
        if (points.Count == 0)
        {
            AddPoint(pos);
            timeSincePoint = 0f;
            return;
        }

        float dist = (pos - points[points.Count-1]).magnitude;

        // A sample step happens once 0.1 s has passed or the pointer has moved more than one unit
        // from the last point.
        if (timeSincePoint >= timeBetweenPoints || dist > 1f)
        {
            // Only moves above 0.1 units add a point; a still pointer drops the oldest point
            // instead, so the window drains while idle.
            if (dist > 0.1f)
            {
                AddPoint(pos);
                timeSincePoint = 0f;
            }
            else
            {
                // too close
                CullPoints(1);
            }
            
            // After an add the count can reach 31, so this trims it back to 30.
            if (points.Count > 30)
            {
                CullPoints(1);
            }
        }

        // IsCircle runs every frame, even when no point was added, and can itself remove points.
        if (IsCircle())
        {
            if (!countingDown)
            {
                successCountdown = waitForSuccess;
                countingDown = true;
            }
            else
            {
                successCountdown -= Time.deltaTime;
            }

            // The first passing frame only arms the countdown, and a failing frame disarms it, so
            // roughly 0.5 s of unbroken passes are needed.
            if (successCountdown <= 0f)
            {
                this.Trigger();
            }
        }
        else
        {
            countingDown = false;
        }
    }

    private void AddPoint(Vector2 point)
    {
        points.Add(point);
    }

    private void CullPoints(int amount)
    {
        for(int i = 0; i < amount; i++)
        {
            if (points.Count > 0)
            {
                points.RemoveAt(0);
            }
        }
    }

    private bool IsCircle()
    {
        // Fewer than ten points is never a circle.
        if (points.Count < 10)
        {
            return false;
        }

        // get the width and height
        float minX = points[0].x;
        float minY = points[0].y;
        float maxX = points[0].x;
        float maxY = points[0].y;

        for (int i = 1; i < points.Count; i++)
        {
            // Check bounds
            if (points[i].x < minX) minX = points[i].x;
            if (points[i].x > maxX) maxX = points[i].x;
            if (points[i].y < minY) minY = points[i].y;
            if (points[i].y > maxY) maxY = points[i].y;

            // Check direction isn't reversing
            if (i > 1)
            {
                // A negative dot product means consecutive segments turn by more than 90 degrees,
                // which counts as reversing and clears the whole window.
                Vector2 dir1 = points[i] - points[i - 1];
                Vector2 dir2 = points[i - 1] - points[i - 2];

                if (Vector2.Dot(dir1, dir2) < 0f)
                {
                    ClearPoints();
                    return false;
                }
            }
        }

        float width = maxX - minX;
        float height = maxY - minY;
        // Both sides must span at least two units; a smaller stroke drops one point and fails.
        if (width < 2 || height < 2)
        {
            CullPoints(1);
            return false;
        }

        // Example: width 5 and height 2 give a difference of 3, which is not above 5 * 0.6 = 3, so
        // it passes; width 6 and height 2 fail with 4 > 3.6.
        if (Mathf.Abs(width - height) > Mathf.Max(width, height) * squarenessThreshhold)
        {
            return false;
        }

        Vector2 center = new Vector2((minX + maxX) * 0.5f, (minY + maxY) * 0.5f);
        float averageRadius = (width + height) / 4f; // on average, how far from the center should the points be
        float totalAngle = 0f;
        float distanceToleranceFromCenter = averageRadius * radiusTolerance; // if a point is too close to center, it will not be allowed

        for (int i = 0; i < points.Count; i++)
        {
            // Example: width and height 4 give a radius of 2 and a tolerance of 1.6, so every
            // point must lie between 0.4 and 3.6 units from the center.
            if (Mathf.Abs(Vector2.Distance(points[i], center) - averageRadius) > distanceToleranceFromCenter)
            {
                CullPoints(1);
                return false;
            }

            if (i > 0)
            {
                totalAngle += Vector2.SignedAngle(points[i - 1] - center, points[i] - center);
            }
        }

        // Signed angles let either drawing direction pass once the sweep exceeds three quarters of
        // a turn.
        if ((totalAngle > 270 || totalAngle < -270))
        {
            // Past 400 degrees the oldest point is dropped so the window slides forward instead of
            // growing its sweep.
            if(totalAngle > 400 || totalAngle < -400)
            {
                CullPoints(1);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private void ClearPoints()
    {
        points.Clear();
    }

    private void Trigger()
    {
        Debug.Log("Circle gesture detected");
        StopTracking();

        onGestureDetected?.Invoke();
    }
}
