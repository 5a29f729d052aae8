// Stand-in for Galaxy.Api (GOG Galaxy SDK): signs a local user in and never reaches a network; from Init, that user's stats and achievements are kept in memory and each one given is logged.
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

        private static IStats stats = new IStats();
        private static readonly IUser user = new IUser();
        internal static readonly List<GlobalUserStatsAndAchievementsRetrieveListener> retrieveListeners = new List<GlobalUserStatsAndAchievementsRetrieveListener>();
        internal static readonly List<GlobalAuthListener> authListeners = new List<GlobalAuthListener>();

        /// <summary>Starts a session: the local user's stats and achievements begin empty.</summary>
        public static void Init(InitParams initParams)
        {
            stats = new IStats();
            Debug.Log("Galaxy: initialised for client " + initParams.clientID + " (offline)");
        }

        public static IStats Stats() { return stats; }

        public static IUser User() { return user; }

        /// <summary>Calls back on the next frame, as the SDK does on a later ProcessData.</summary>
        internal static void NextFrame(Action callback)
        {
            Action deliver = null;
            deliver = () =>
            {
                Engine.Tick -= deliver;
                callback();
            };
            Engine.Tick += deliver;
        }
    }

    public class InitParams
    {
        public readonly string clientID;
        public InitParams(string clientID, string clientSecret) { this.clientID = clientID; }
    }

    /// <summary>The signed-in user: always the local one; there is no account service to ask.</summary>
    public class IUser
    {
        /// <summary>Answers on the next frame: every registered auth listener is told the local user is signed in.</summary>
        public void SignInGalaxy()
        {
            GalaxyInstance.NextFrame(() =>
            {
                Debug.Log("Galaxy: signed in as local user " + IStats.localUser);
                foreach (GlobalAuthListener l in GalaxyInstance.authListeners.ToArray()) l.OnAuthSuccess();
            });
        }
    }

    /// <summary>Stats and achievements of the local user, held in memory.</summary>
    public class IStats
    {
        internal static readonly GalaxyID localUser = new GalaxyID(0);
        private readonly Dictionary<string, int> statInts = new Dictionary<string, int>();
        private readonly HashSet<string> achievements = new HashSet<string>();

        /// <summary>Answers on the next frame: every registered retrieve listener is told the data is there.</summary>
        public void RequestUserStatsAndAchievements()
        {
            GalaxyInstance.NextFrame(() =>
            {
                foreach (GlobalUserStatsAndAchievementsRetrieveListener l in GalaxyInstance.retrieveListeners.ToArray())
                    l.OnUserStatsAndAchievementsRetrieveSuccess(localUser);
            });
        }

        public int GetStatInt(string name)
        {
            int value;
            return statInts.TryGetValue(name, out value) ? value : 0;
        }

        public void SetStatInt(string name, int value)
        {
            statInts[name] = value;
            Debug.Log("Galaxy: stat " + name + " = " + value);
        }

        public void SetAchievement(string name)
        {
            achievements.Add(name);
            Debug.Log("Galaxy: achievement " + name + " unlocked");
        }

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

    public abstract class IAuthListener : IDisposable
    {
        public enum FailureReason { FAILURE_REASON_UNDEFINED, FAILURE_REASON_NO_CONNECTION }

        public abstract void OnAuthSuccess();
        public abstract void OnAuthFailure(FailureReason failureReason);
        public virtual void Dispose() { }
    }

    /// <summary>An auth listener that registers itself while it lives, until disposed.</summary>
    public abstract class GlobalAuthListener : IAuthListener
    {
        protected GlobalAuthListener() { GalaxyInstance.authListeners.Add(this); }

        public override void Dispose() { GalaxyInstance.authListeners.Remove(this); }
    }

    /// <summary>A retrieve listener that registers itself while it lives, until disposed.</summary>
    public abstract class GlobalUserStatsAndAchievementsRetrieveListener : IUserStatsAndAchievementsRetrieveListener
    {
        protected GlobalUserStatsAndAchievementsRetrieveListener() { GalaxyInstance.retrieveListeners.Add(this); }

        public override void Dispose() { GalaxyInstance.retrieveListeners.Remove(this); }
    }
}
