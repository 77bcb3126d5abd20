// Stand-in for the Tapjoy SDK (TapjoyUnity.Tapjoy): Connect with a key connects at once and raises OnConnectSuccess.
using System;

namespace TapjoyUnity
{
    public delegate void TapjoyConnectSuccessHandler();

    public delegate void TapjoyConnectFailureHandler();

    public static class Tapjoy
    {
        public static event TapjoyConnectSuccessHandler OnConnectSuccess;
        public static event TapjoyConnectFailureHandler OnConnectFailure;

        public static bool IsConnected { get; private set; }

        public static bool Connect(string sdkKey)
        {
            if (string.IsNullOrEmpty(sdkKey))
            {
                Console.WriteLine("Tapjoy: connect failed, no SDK key");
                if (OnConnectFailure != null)
                    OnConnectFailure();
                return false;
            }

            if (!IsConnected)
                Console.WriteLine("Tapjoy: connected");
            IsConnected = true;
            // Success is raised at once inside Connect here; the SDK raises it later, once its
            // connection is made.
            if (OnConnectSuccess != null)
                OnConnectSuccess();
            return true;
        }
    }

    public abstract class TapjoyRuntimeCallbacks
    {
        public abstract string GetFyberUserId();
    }
}
