using Galaxy.Api;
using UnityEngine;

/// <summary>
/// Starts GOG Galaxy among the persistent objects: initialises the SDK, signs the user in and,
/// once signed in, starts both achievement handlers.
/// </summary>
public class GalaxyManager : MonoBehaviour
{
    [SerializeField] private string clientID;
    [SerializeField] private string clientSecret;
    [SerializeField] private SteamAchievements steamAchievements;

    private AuthListener authListener;

    private void Start()
    {
        try
        {
            GalaxyInstance.Init(new InitParams(clientID, clientSecret));
            authListener = new AuthListener { onSignedIn = OnSignedIn };
            GalaxyInstance.User().SignInGalaxy();
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Galaxy could not be started for reason: " + error);
        }
    }

    private void OnDestroy()
    {
        Listener.Dispose(ref authListener);
    }

    private void OnSignedIn()
    {
        AchievementHandler.StartGOG();
        steamAchievements.StartGOG();
    }

    /// <summary>
    /// Hands Galaxy's answer to the sign-in back to the manager.
    /// </summary>
    private class AuthListener : GlobalAuthListener
    {
        public System.Action onSignedIn;

        public override void OnAuthSuccess()
        {
            onSignedIn();
        }

        public override void OnAuthFailure(FailureReason failureReason)
        {
            Debug.LogWarning("Galaxy sign-in failed: " + failureReason);
        }
    }
}
