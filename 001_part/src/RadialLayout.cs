/*
 * Places the active children on a circle in local space, stepping clockwise by spacing degrees
 * from offset. It can optionally bend the inner slots and rotate each child to face its angle;
 * inactive children take no slot.
 */
using UnityEngine;
using NaughtyAttributes;

public class RadialLayout : MonoBehaviour
{
	[SerializeField] float radius = 5f;
	[SerializeField] bool spaceEvenly;
	[SerializeField, HideIf("spaceEvenly")] float spacing = 10f;
	[SerializeField] float unevenSpacing;
	[SerializeField] float offset = 0f;
	[SerializeField] bool orientToAngle = false;
	[SerializeField] float orientationOffset = 0f;

	public void SetUnevenSpacing(float newUnevenSpacing) {
		unevenSpacing = newUnevenSpacing;
		UpdateLayout();
	}

	/// <summary>
	/// Only stores the value; UpdateLayout must run afterwards for it to take effect, as with
	/// SetOffset.
	/// </summary>
	public void SetRadius(float newRadius) {
		radius = newRadius;
	}

	public void SetOffset(float newOffset) {
		offset = newOffset;
	}

	public void UpdateLayout() {
		int numActiveChildren = 0;

		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				numActiveChildren++;
			}
		}

		// Recalculate the spacing based on the number of active children.
		if (spaceEvenly) {
			spacing = 360f / numActiveChildren;
		}

		int reorderableIndex = 0;

		foreach (Transform button in transform) {
			if (button.gameObject.activeSelf) {
				Vector3 newPosition = button.localPosition;

				// The uneven term is zero for the first and last child. With four children and
				// unevenSpacing u, the inner two shift by -u and +u degrees.
				float angle = ((-offset - spacing * reorderableIndex) + (unevenSpacing * reorderableIndex * (numActiveChildren - (reorderableIndex + 1)) * (reorderableIndex + 0.5f - numActiveChildren * 0.5f))) * Mathf.Deg2Rad;
 
				newPosition.x = Mathf.Cos(angle) * radius;
				newPosition.y = Mathf.Sin(angle) * radius;

				button.localPosition = newPosition;

				// Orientation

				if (orientToAngle) {
					Vector3 newEulerAngles = button.eulerAngles;
					newEulerAngles.z = (angle * Mathf.Rad2Deg) + orientationOffset;
					button.eulerAngles = newEulerAngles;
				}
				reorderableIndex++;
			}
		}
	}

	private void OnValidate() {
		UpdateLayout();
	}
}
