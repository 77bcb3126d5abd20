// Stand-in for UnityEngine.Social (sign-in, achievements, leaderboards): one local player who can sign in; what is reported is printed.
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static class Social
    {
        internal static readonly LocalUser s_localUser = new LocalUser();

        public static ILocalUser localUser { get { return s_localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = s_localUser.authenticated;
            if (ok)
                Console.WriteLine("Social: achievement " + achievementID + " progress " + progress.ToString(CultureInfo.InvariantCulture));
            if (callback != null)
                callback(ok);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = s_localUser.authenticated;
            if (ok)
                Console.WriteLine("Social: leaderboard " + board + " score " + score);
            if (callback != null)
                callback(ok);
        }

        /// <summary>
        /// Only prints a line; in Unity this opens the platform's achievements screen.
        /// </summary>
        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Social: achievements shown");
        }

        /// <summary>
        /// Only prints a line; Unity opens the platform's leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social: leaderboards shown");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // The device's player: its id is stable (made from the device id) and known once signed in.
    public class LocalUser : ILocalUser
    {
        internal bool m_authenticated;

        public bool authenticated { get { return m_authenticated; } }

        public string id { get { return m_authenticated ? "player-" + SystemInfo.deviceUniqueIdentifier : ""; } }

        public string userName { get { return m_authenticated ? "Player" : ""; } }

        /// <summary>
        /// Succeeds at once every time, with callback true, while Unity asks the active social
        /// platform, which can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            if (!m_authenticated)
                Console.WriteLine("Social: signed in");
            m_authenticated = true;
            if (callback != null)
                callback(true);
        }

        public void SetAuthenticated(bool value)
        {
            if (m_authenticated && !value)
                Console.WriteLine("Social: signed out");
            m_authenticated = value;
        }
    }
}
