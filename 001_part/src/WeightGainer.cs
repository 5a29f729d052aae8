/*
 * Holds a weight value raised by AddWeight, clamped to 0 through maxGain, that drains at 0.3 per
 * second; a value of 1 reaches 0 in about 3.3 seconds.
 */
using UnityEngine;

public class WeightGainer : MonoBehaviour
{
    [SerializeField] private float maxGain = 1;
    private float decay = 0.3f;
    public float weightGain { get; private set; }

    public void AddWeight(float amount)
    {
        weightGain += amount;
        weightGain = Mathf.Clamp(weightGain, 0, maxGain);
    }
    private void Update()
    {
        if (weightGain > 0)
        {
            weightGain -= Time.deltaTime * decay;
            weightGain = Mathf.Clamp(weightGain, 0, maxGain);
        }
    }
}
