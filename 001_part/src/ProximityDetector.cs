/*
 * Each frame, tests every registered detectable object against a radius and reports the result to
 * it. The closeness value is 1 at the detector and 0 at the radius edge. Distance is measured from
 * the detector and from any extra points, and the shortest is used.
 */
using UnityEngine;

public class ProximityDetector : MonoBehaviour
{
	[SerializeField] float radius;
	[SerializeField] Collider2D boundingArea;
	[SerializeField] Transform[] pointsForDistanceChecking;

	private void Update() {
		foreach (var obj in ProximityDetectorObjectReferenceManager.objects) {
			if (Hit(obj)) {
				float shortestDistance = Vector2.Distance(transform.position, obj.transform.position);
				if (pointsForDistanceChecking.Length > 0) {
					for (int i = 0; i < pointsForDistanceChecking.Length; i++) {
						float distanceToNode = Vector2.Distance(pointsForDistanceChecking[i].position, obj.transform.position);
						if (distanceToNode < shortestDistance) {
							shortestDistance = distanceToNode;
						}
					}
				}

				// For example, radius 4 and shortest distance 1 give 0.75. With a bounding
				// collider, the object can lie farther than radius from every point, which gives a
				// negative value.
				obj.DetectedBy(this, 1 - shortestDistance / radius);
			} else {
				obj.NotDetectedBy(this);
			}
		}
	}

	public bool Hit(ProximityDetectableObject obj) {
		if (boundingArea != null) {
			foreach (var hit in Physics2D.OverlapCircleAll(obj.transform.position, radius)) {
				if (hit == boundingArea) {
					return true;
				}
			}
		} else {
			if (Vector2.Distance(transform.position, obj.transform.position) <= radius) {
				return true;
			}

			if (pointsForDistanceChecking.Length > 0) {
				for (int i = 0; i < pointsForDistanceChecking.Length; i++) {
					if (Vector2.Distance(pointsForDistanceChecking[i].position, obj.transform.position) <= radius) {
						return true;
					}
				}
			}
		}
		return false;
	}

	public virtual void OnProximityDetected() { }
	public virtual void OnProximityContinued() { }
}
