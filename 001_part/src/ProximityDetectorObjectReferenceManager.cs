/*
 * Static registry of enabled detectable objects that every detector scans each frame; the Contains
 * checks keep each object listed at most once.
 */
using System.Collections.Generic;

public class ProximityDetectorObjectReferenceManager
{
    public static List<ProximityDetectableObject> objects { get; private set; } = new List<ProximityDetectableObject>();
	public static void AddObject(ProximityDetectableObject obj) {
		if (!objects.Contains(obj)) {
			objects.Add(obj);
		}
	}

	public static void RemoveObject(ProximityDetectableObject obj) {
		if (objects.Contains(obj)) {
			objects.Remove(obj);
		}
	}
}
