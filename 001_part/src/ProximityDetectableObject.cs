/*
 * Lets proximity detectors sense an object and relays their per-frame results to every
 * IProximityHandler on it or its children. While enabled, it sits in the shared static list.
 * Detectors call DetectedBy or NotDetectedBy each frame, and this component turns those calls into
 * enter, within and exit notifications by remembering which detectors currently see it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProximityDetectableObject : MonoBehaviour
{
	IProximityHandler[] proximityHandlers;
	List<ProximityDetector> currentlyDetectedBy;

	private void Awake() {
		currentlyDetectedBy = new List<ProximityDetector>();
		proximityHandlers = GetComponentsInChildren<IProximityHandler>();
	}

	private void OnEnable() {
		ProximityDetectorObjectReferenceManager.AddObject(this);
	}

	private void OnDisable() {
		ProximityDetectorObjectReferenceManager.RemoveObject(this);
		// Disabling reports an exit to every detector still seeing the object, then forgets them
		// all.
		foreach (ProximityDetector proximityDetector in currentlyDetectedBy.ToArray()) {
			foreach (IProximityHandler proximityHandler in proximityHandlers) {
				proximityHandler.OnExitedRadius(proximityDetector);
			}
		}
		currentlyDetectedBy.Clear();
	}

	public void DetectedBy(ProximityDetector proximityDetector, float normalizedProximity) {
		if (!currentlyDetectedBy.Contains(proximityDetector)) {
			foreach (IProximityHandler proximityHandler in proximityHandlers) {
				proximityHandler.OnEnteredRadius(proximityDetector);
			}
			currentlyDetectedBy.Add(proximityDetector);
		}

		foreach (IProximityHandler proximityHandler in proximityHandlers) {
			proximityHandler.OnWithinRadius(proximityDetector, normalizedProximity);
		}
	}

	public void NotDetectedBy(ProximityDetector proximityDetector) {
		if (currentlyDetectedBy.Contains(proximityDetector)) {
			foreach (IProximityHandler proximityHandler in proximityHandlers) {
				proximityHandler.OnExitedRadius(proximityDetector);
			}
			currentlyDetectedBy.Remove(proximityDetector);
		}
	}
}
