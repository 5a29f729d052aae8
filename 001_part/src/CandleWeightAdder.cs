/*
 * Adds rate weight per second to weightGainer on each frame the proximity continues.
 */
using UnityEngine;

public class CandleWeightAdder : ProximityDetector
{
    [SerializeField] private float rate = 1f;
    [SerializeField] WeightGainer weightGainer;

    public override void OnProximityContinued()
    {
        weightGainer.AddWeight(Time.deltaTime*rate);
    }
}
