// Stand-in for UnityEngine.Application: an Android device; OpenURL and Quit print what they would do.
using System;

namespace UnityEngine
{
    public static class Application
    {
        // Set once the game asked to quit; the host ends its run on it.
        public static bool quitRequested { get; internal set; }

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static SystemLanguage systemLanguage => StandInSettings.SystemLanguage;

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("Application.Quit");
        }
    }
}
