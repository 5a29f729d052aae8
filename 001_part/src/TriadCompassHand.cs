/*
 * Each frame, finds the resonant active item nearest the centre and turns every hand toward it at
 * up to 500 degrees per second. With no resonant item the hands keep their last rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriadCompassHand : MonoBehaviour
{

    [SerializeField] Transform centre;
    [SerializeField] Transform[] hands;


    private Transform target;
    private float maxRotationSpeed = 500f;

    private void Start()
    {
        
    }


    private Transform GetClosestTarget()
    {
        // Distance uses only x and y, and a tie keeps the earlier item in the list.
        float smallestDist = int.MaxValue;

        Transform closestTarget = null;

        List<Item> items = ItemListHandler.GetAllActiveItems();

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].itemData.isResonant)
            {            
                float dist = Vector2.Distance(items[i].transform.position, centre.position);

                if (dist < smallestDist)
                {
                    closestTarget = items[i].transform;
                    smallestDist = dist;
                }
            }
        }

        return closestTarget;
    }

    private void Update()
    {
        target = GetClosestTarget();
        PointAtTarget();
    }

    private void PointAtTarget()
    {
        if (target == null) return;

        Vector2 dir = (target.position - centre.position);

        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        float rotSpeed = 1.0f;

        // Subtracting 90 points each hand's local +Y axis at the target: a target straight to the
        // right gives an angle of 0 and a z rotation of -90.
        Quaternion targetQ = Quaternion.Euler(0, 0, angle - 90.0f);

        for(int i = 0; i < hands.Length; i++)
        {
            hands[i].transform.rotation = Quaternion.RotateTowards(hands[i].transform.rotation, targetQ, maxRotationSpeed * rotSpeed * Time.deltaTime);
        }
    }

}
