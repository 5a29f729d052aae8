using Galaxy.Api;
using UnityEngine;

/// <summary>
/// Listens for Galaxy's answer to the stats and achievements request; until a success arrives,
/// retrieved stays false and stat and achievement calls are skipped.
/// </summary>
public class UserStatsAndAchievementsRetrieveListener : GlobalUserStatsAndAchievementsRetrieveListener
{
    public bool retrieved;

    public override void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID)
    {
        retrieved = true;
    }

    public override void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, FailureReason failureReason)
    {
        retrieved = false;
        Debug.LogWarning("Stats and achievements could not be retrieved: " + failureReason);
    }
}
