/*
 * A single persistent component wraps the Galaxy stats API. StartGOG sends the
 * stats-and-achievements request. The static get, update and award methods do nothing, or return
 * 0, until the shared listener exists and its retrieved flag is set. The listener is created when
 * the singleton is enabled and disposed when it is disabled. UpdateStat writes a stat, stores it,
 * and then awards achievements whose thresholds the new value meets.
 */
using Galaxy.Api;

using UnityEngine;

public class SteamAchievements : MonoBehaviour
{
	protected static SteamAchievements s_instance;
	/// <summary>
	/// Creates a GameObject hosting this component on first access when none exists, so static
	/// callers such as Initialized always get an instance.
	/// </summary>
	protected static SteamAchievements Instance
	{
		get
		{
			if (s_instance == null)
			{
				var go = new GameObject("Achievements");
				s_instance = go.AddComponent<SteamAchievements>();
			}

			return s_instance;
		}
	}

	protected bool m_bInitialized = false;
	/// <summary>
	/// Becomes true once the request call returns without a Galaxy error; that alone does not mean
	/// the results have arrived.
	/// </summary>
	public static bool Initialized { get { return Instance.m_bInitialized; } }

	private static UserStatsAndAchievementsRetrieveListener achievementRetrieveListener; 

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads. Any later duplicate
	/// destroys its own object and returns before DontDestroyOnLoad.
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
		// Only the singleton touches the shared static listener, so a duplicate being enabled or
		// disabled leaves it alone.
		if (s_instance != this) return;
		ListenersInit();
	}

	private void OnDisable()
	{
		if (s_instance != this) return;
		ListenersDispose();
	}

	public void StartGOG()
	{
		RequestUserStatsAndAchievements();
	}

	private void RequestUserStatsAndAchievements()
	{
		Debug.Log("Requesting Stats and Achievements");
		try
		{
			GalaxyInstance.Stats().RequestUserStatsAndAchievements();
			Instance.m_bInitialized = true;
		}
		catch (GalaxyInstance.Error e)
		{
			Debug.LogWarning("Achievements definitions could not be retrieved for reason: " + e);
		}
	}

	void ListenersInit()
	{
		Listener.Create(ref achievementRetrieveListener);
	}

	void ListenersDispose()
	{
		Listener.Dispose(ref achievementRetrieveListener);
	}

	public static void IncrementStat(string statName)
	{
		// Reads and then writes the stat. While the listener is not retrieved, GetStat returns 0
		// and UpdateStat returns early, so nothing changes. For example, a stored 4 becomes 5.
		UpdateStat(statName, (GetStat(statName) + 1));
	}

	/// <summary>
	/// Returns 0 when the listener is missing or not yet retrieved, or when Galaxy throws while
	/// reading.
	/// </summary>
	public static int GetStat(string statName)
	{
		int statVal = 0;

		if (achievementRetrieveListener == null)
		{
			return 0;
		}

		if (achievementRetrieveListener.retrieved == false)
		{
			return 0;
		}

		Debug.Log("Getting stat " + statName);
		try
		{
			statVal = GalaxyInstance.Stats().GetStatInt(statName);
			Debug.Log("Stat with key " + statName + " has value " + statVal);
		}
		catch (GalaxyInstance.Error e)
		{
			Debug.LogWarning("Could not get value of statistic " + statName + " for reason: " + e);
		}

		return statVal;
	}

	public static void UpdateStat(string statID, int val)
	{
		Debug.Log("Setting stat " + statID);

		if (achievementRetrieveListener == null)
		{
			return;
		}

		if (achievementRetrieveListener.retrieved == false)
		{
			return;
		}

		try
		{
			GalaxyInstance.Stats().SetStatInt(statID, val);
			GalaxyInstance.Stats().StoreStatsAndAchievements();
			Debug.Log("Stat " + statID + " set to " + val);

			// Only one branch runs per call because each branch tests statID. plantsIdentified at
			// 77 or more awards both achievements, and at 10 to 76 awards only Apprentice. Any
			// update at or above a threshold repeats the award call.
			if (statID == "catPets" && val >= 13)
			{
				SteamAchievements.AwardAchievement("CatLover");                
			}
			else if (statID == "locationsVisited" && val >= 20)
			{
				SteamAchievements.AwardAchievement("Explorer");
			}
			else if(statID == "plantsIdentified")
			{
				if (val >= 77)
				{
					SteamAchievements.AwardAchievement("ExperiencedHorticulturist");
				}
				if (val >= 10)
				{
					SteamAchievements.AwardAchievement("Apprentice");
				}
			}

		}
		catch (GalaxyInstance.Error e)
		{
			Debug.LogWarning("Could not set value of statistic " + statID + " for reason: " + e);
		}
	}

	public static void AwardAchievement(string achievementID)
	{
		Debug.Log("Trying to unlock achievement " + achievementID);

		if (achievementRetrieveListener == null)
		{
			return;
		}

		if (achievementRetrieveListener.retrieved == false)
		{
			return;
		}

		Debug.Log("Listener has been retrieved");
		
		try
		{
			Debug.Log("GalaxyInstance.Stats().SetAchievement called");
			GalaxyInstance.Stats().SetAchievement(achievementID);
			GalaxyInstance.Stats().StoreStatsAndAchievements();
		}
		catch (GalaxyInstance.Error e)
		{
			Debug.LogWarning("Achievement " + achievementID + " could not be unlocked for reason: " + e);
		}
	}

	/// <summary>
	/// Prefixes a bold tag to the message before logging it.
	/// </summary>
	private static void Log(string log)
	{
		Debug.Log("<b>[EpicAchievements]</b> " + log);
	}
}
