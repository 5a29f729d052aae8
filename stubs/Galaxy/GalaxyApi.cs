// Stand-in for Galaxy.Api (GOG Galaxy SDK): never signs in and never reaches a network; stats and achievements are kept in memory for this run.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Galaxy.Api
{
    public class GalaxyID
    {
        private readonly ulong id;
        public GalaxyID(ulong id) { this.id = id; }
        public override string ToString() { return id.ToString(); }
    }

    public static class GalaxyInstance
    {
        public class Error : Exception
        {
            public Error(string message) : base(message) { }
        }

        private static readonly IStats stats = new IStats();
        internal static readonly List<GlobalUserStatsAndAchievementsRetrieveListener> retrieveListeners = new List<GlobalUserStatsAndAchievementsRetrieveListener>();

        public static IStats Stats() { return stats; }
    }

    /// <summary>Stats and achievements of the local user, held in memory.</summary>
    public class IStats
    {
        private static readonly GalaxyID localUser = new GalaxyID(0);
        private readonly Dictionary<string, int> statInts = new Dictionary<string, int>();
        private readonly HashSet<string> achievements = new HashSet<string>();

        /// <summary>Answers on the next frame: every registered retrieve listener is told the data is there.</summary>
        public void RequestUserStatsAndAchievements()
        {
            Action deliver = null;
            deliver = () =>
            {
                Engine.Tick -= deliver;
                foreach (GlobalUserStatsAndAchievementsRetrieveListener l in GalaxyInstance.retrieveListeners.ToArray())
                    l.OnUserStatsAndAchievementsRetrieveSuccess(localUser);
            };
            Engine.Tick += deliver;
        }

        public int GetStatInt(string name)
        {
            int value;
            return statInts.TryGetValue(name, out value) ? value : 0;
        }

        public void SetStatInt(string name, int value) { statInts[name] = value; }

        public void SetAchievement(string name) { achievements.Add(name); }

        public void GetAchievement(string name, ref bool unlocked, ref uint unlockTime)
        {
            unlocked = achievements.Contains(name);
            unlockTime = 0;
        }

        /// <summary>There is no server to store to; the values stay in memory.</summary>
        public void StoreStatsAndAchievements() { }
    }

    public abstract class IUserStatsAndAchievementsRetrieveListener : IDisposable
    {
        public enum FailureReason { FAILURE_REASON_UNDEFINED, FAILURE_REASON_CONNECTION_FAILURE }

        public abstract void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID);
        public abstract void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, FailureReason failureReason);
        public virtual void Dispose() { }
    }

    /// <summary>A retrieve listener that registers itself while it lives, until disposed.</summary>
    public abstract class GlobalUserStatsAndAchievementsRetrieveListener : IUserStatsAndAchievementsRetrieveListener
    {
        protected GlobalUserStatsAndAchievementsRetrieveListener() { GalaxyInstance.retrieveListeners.Add(this); }

        public override void Dispose() { GalaxyInstance.retrieveListeners.Remove(this); }
    }
}
