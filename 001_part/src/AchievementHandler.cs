/*
 * Keeps one persistent component that talks to the Galaxy stats interface. StartGOG asks for the
 * user's stats and achievements, and the static helpers read, set and store integer stats and
 * unlock achievements by string ID. Every read or write first checks the shared static listener
 * and its retrieved flag, and does nothing until that flag is set; in that case GetStat returns 0.
 * Galaxy errors are caught and logged as warnings rather than passed to callers. Raising the
 * cat-pets stat to 30 or more also calls AwardAchievement with a further ID.
 */
using Galaxy.Api;
using UnityEngine;

public class AchievementHandler : MonoBehaviour
{
    #region Statistics
    /// <summary>
    /// Stat key for IncrementStat and GetStat; UpdateStat compares against it to decide whether to
    /// award the cat-pets achievement.
    /// </summary>
    public const string statName_CatPets = "catPets";
    #endregion

    #region Achievements
    /// <summary>
    /// Achievement IDs that AwardAchievement passes unchanged to SetAchievement.
    /// </summary>
    public const string achievementID_BusinessAsUnusual = "businessAsUnusual";
    public const string achievementID_Explorer = "explorer";
    public const string achievementID_Apprentice = "apprentice";
    public const string achievementID_SanityRestored = "sanityRestored";

    public const string achievementID_BurningBlood = "burningBlood";
    public const string achievementID_BreakingIn = "breakingIn";
    public const string achievementID_Catnapped = "catnapped";
    public const string achievementID_SecondSight = "secondSight";
    public const string achievementID_TarotReader = "tarotReader";
    public const string achievementID_ThisIsTheEnd = "thisIsTheEnd";

    public const string achievementID_BleakStones = "bleakStones";
    public const string achievementID_SkullOfBlencathra = "skullOfBlencathra";
    public const string achievementID_AscendantThaumaturge = "ascendantThaumaturge";
    public const string achievementID_MasterThaumaturge = "masterThaumaturge";
    public const string achievementID_AHiddenSanctum = "aHiddenSanctum";
    public const string achievementID_MaskOfJupiter = "maskOfJupiter";

    public const string achievementID_HeartOfTheShop = "heartOfTheShop";
    #endregion


    /// <summary>
    /// Singleton reference, set by Awake or by the Instance getter, which creates a new GameObject
    /// holding this component when none exists yet.
    /// </summary>
    protected static AchievementHandler s_instance;
    protected bool m_bInitialized;


    protected static AchievementHandler Instance
    {
        get
        {
            if (s_instance == null)
            {
                // AddComponent runs Awake right away on the new active object, so the component
                // registers itself before this assignment.
                s_instance = (new GameObject("AchievementHnadler")).AddComponent<AchievementHandler>();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Static, so every instance shares it; its retrieved flag gates all stat and achievement calls
    /// below.
    /// </summary>
    static private UserStatsAndAchievementsRetrieveListener achievementRetrieveListener;


    public static bool Initialized
    {
        get
        {
            return Instance.m_bInitialized;
        }
    }


    /// <summary>
    /// Keeps the first instance and destroys the GameObject of any later one, so only one handler
    /// survives scene loads.
    /// </summary>
    private void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
        else if (s_instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
        ListenersInit();
    }

    private void OnDisable()
    {
        // Only the singleton disposes the shared static listener, so a duplicate being disabled on
        // its way to destruction leaves it in place.
        if (s_instance != this) return;
        ListenersDispose();
    }


    public static void StartGOG()
    {
        Instance.RequestUserStatsAndAchievements();
    }


    // Request Stats and Achievements data and wait for response
    private void RequestUserStatsAndAchievements()
    {
        Debug.Log("Requesting Stats and Achievements");
        try
        {
            GalaxyInstance.Stats().RequestUserStatsAndAchievements();
            // Set once the request call returns without throwing; GetStat, UpdateStat and
            // AwardAchievement check the listener's retrieved flag rather than this.
            Instance.m_bInitialized = true;
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Achievements definitions could not be retrieved for reason: " + error);
        }
    }




    #region Listeners

    private void ListenersInit()
    {
        Listener.Create(ref achievementRetrieveListener);
    }

    private void ListenersDispose()
    {
        Listener.Dispose(ref achievementRetrieveListener);
    }
    #endregion

    /// <summary>
    /// Reads then writes, so before retrieval GetStat gives 0 and UpdateStat returns early, and
    /// nothing is stored. For example, catPets at 29 becomes 30 and reaches the achievement check
    /// in UpdateStat.
    /// </summary>
    public static void IncrementStat(string statName)
    {
        UpdateStat(statName, GetStat(statName) + 1);
    }

    public static int GetStat(string statName)
    {
        int result = 0;

        // The result is 0 when the listener is missing, when it is not yet retrieved, and when the
        // Galaxy read fails, so callers cannot tell these cases from a real 0.
        if (achievementRetrieveListener == null) return 0;
        if (!achievementRetrieveListener.retrieved) return 0;

        Debug.Log("Getting stat " + statName);

        try
        {
            result = GalaxyInstance.Stats().GetStatInt(statName);
            Debug.Log("Stat with key " + statName + " has value " + result);
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not get value of statistic " + statName + " for reason: " + error);
        }

        return result;
    }

    public static void UpdateStat(string statID, int val)
    {
        Debug.Log("Setting stat " + statID);

        if (achievementRetrieveListener == null) return;
        if (!achievementRetrieveListener.retrieved) return;

        try
        {
            GalaxyInstance.Stats().SetStatInt(statID, val);
            // Stores right after each set, so every change is stored at once instead of being
            // batched.
            GalaxyInstance.Stats().StoreStatsAndAchievements();

            Debug.Log("Stat " + statID + " set to " + val);

            #region Custom Achievements

            if (statID == statName_CatPets)
            {
                // This runs on every update, so every write of 30 or above calls AwardAchievement
                // again, not just the write that crosses the threshold.
                if (val >= 30)
                {
                    AwardAchievement("felinePriorities");
                }
            }

            #endregion
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Could not set value of statistic " + statID + " for reason: " + error);
        }
    }

    public static void AwardAchievement(string achievementID)
    {
        Debug.Log("Trying to unlock achievement " + achievementID);

        // Same gate as UpdateStat: an unlock requested before retrieval is dropped, with no retry.
        if (achievementRetrieveListener == null) return;
        if (!achievementRetrieveListener.retrieved) return;

        Debug.Log("Listener has been retrieved");

        try
        {
            Debug.Log("GalaxyInstance.Stats().SetAchievement called");
            GalaxyInstance.Stats().SetAchievement(achievementID);
            GalaxyInstance.Stats().StoreStatsAndAchievements();
        }
        catch (GalaxyInstance.Error error)
        {
            Debug.LogWarning("Achievement " + achievementID + " could not be unlocked for reason: " + error);
        }
    }

    static private void Log(string log)
    {
        Debug.Log("<b>[EpicAchievements]</b> " + log);
    }
}
