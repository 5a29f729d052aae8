/*
 * Each frame, shades the two shelves from this object's local x.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidingDoorDarknessHandler : MonoBehaviour
{
	[SerializeField] Shelf shelf_Left;
	[SerializeField] Shelf shelf_Right;
	float leftThreshold;
	float rightThreshold = 440;
	float buffer = 40;

	// Update is called once per frame
	void Update()
	{
		// With leftThreshold 0, x = 110 gives 0.25, so the left darkness is 0.75 and the right is
		// 0.25.
		float val = transform.localPosition.x / (rightThreshold - leftThreshold);
		shelf_Left.SetDark(1 - val);
		shelf_Right.SetDark(val);
	}
}
