/// <summary>
/// Reacts to a ProximityDetector coming near, staying near and leaving, as forwarded by
/// ProximityDetectableObject.
/// </summary>
public interface IProximityHandler
{
    void OnEnteredRadius(ProximityDetector proximityDetector);
    void OnWithinRadius(ProximityDetector proximityDetector, float normalizedProximity);
    void OnExitedRadius(ProximityDetector proximityDetector);
}
