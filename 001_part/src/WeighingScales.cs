/*
 * Animates a balance each frame from the weights in its two item slots. The weight difference is
 * clamped to ±1.2 and scaled into a target ratio from -1 to 1. A damped spring moves the current
 * ratio toward that target, tilting the arm 10 degrees per unit and moving the two supports 40
 * units in opposite directions. Sounds play when items are placed or the target changes, except
 * after items added from start.
 */
using UnityEngine;

public class WeighingScales : MonoBehaviour
{
    [SerializeField] private ItemSlot slotLeft;
    [SerializeField] private ItemSlot slotRight;
    
    [SerializeField] private GameObject arm;
    private float armRotationAmount = 10f;

    [SerializeField] private GameObject supportLeft;
    [SerializeField] private GameObject supportRight;
    private float supportMoveAmount = 40f;

    private float prevWeightLeft;
    private float prevWeightRight;
    
    private float currentRatio;
    private float currentSpeed;

    private float prevRatio;
    
    private bool lastChangeWasFromStart;

    private void OnEnable()
    {
        slotLeft.onAddedItem += OnAddedItem;
        slotRight.onAddedItem += OnAddedItem;
    }

    private void OnDisable()
    {
        slotLeft.onAddedItem -= OnAddedItem;
        slotRight.onAddedItem -= OnAddedItem;
    }

    private void OnAddedItem(bool addingFromStart)
    {
        lastChangeWasFromStart = addingFromStart;
        if (!addingFromStart)
        {
            SoundManager.PlayRandom(SoundManager.Instance.sfx.putDown_OnWeighingScales, 0.5f);
        }
    }
    
    private void Update()
    {
        float weightLeft = slotLeft.isOccupied ? slotLeft.currentItem.GetWeight() : 0f;
        float weightRight = slotRight.isOccupied ? slotRight.currentItem.GetWeight() : 0f;
        
        float difference = weightLeft - weightRight;
        float weightDifferenceCap = 1.2f;
        // For example, left 2.0 and right 0.5 give a difference of 1.5, clamped to 1.2, so the
        // ratio is 1; left 0.3 and right 0.9 give a ratio of -0.5.
        float ratio = Mathf.Clamp(difference, -weightDifferenceCap, weightDifferenceCap) / weightDifferenceCap;

        // Spring step: the acceleration grows with the gap to the target. The clamp of ±1.2 lets
        // the arm overshoot a little past full tilt.
        currentSpeed += (ratio - currentRatio) * 20f * Time.deltaTime;
        currentRatio += currentSpeed * Time.deltaTime;
        currentRatio = Mathf.Clamp(currentRatio, -1.2f, 1.2f);

        float angle = currentRatio * armRotationAmount;
        Vector3 angles = new Vector3(0f, 0f, angle);
        arm.transform.localEulerAngles = angles;

        var pos = supportLeft.transform.localPosition;
        pos.y = currentRatio * supportMoveAmount * -1f;
        supportLeft.transform.localPosition = pos;
        
        pos = supportRight.transform.localPosition;
        pos.y = currentRatio * supportMoveAmount;
        supportRight.transform.localPosition = pos;

        float resistanceFactor = 5f;
        // Damping pulls the speed toward zero each frame, so the swing settles instead of
        // oscillating forever.
        currentSpeed = Mathf.Lerp(currentSpeed, 0f, resistanceFactor * Time.deltaTime);

        if (!lastChangeWasFromStart && ratio != prevRatio)
        {
            // The size of the change in target is passed as the second argument, so bigger shifts
            // pass a larger value. A full swing from -1 to 1 passes 2.
            SoundManager.PlaySingle(SoundManager.Instance.sfx.weighingScaleChangeWeight, Mathf.Abs(ratio - prevRatio));
        }

        prevRatio = ratio;
    }
}
