// Stand-in for the Adjust SDK (com.adjust.sdk.Adjust): starts, and prints each tracked event instead of sending it.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        public string appToken;
        public AdjustEnvironment environment = AdjustEnvironment.Sandbox;
        public AdjustLogLevel logLevel = AdjustLogLevel.Info;
        public bool sendInBackground;
        public bool eventBuffering;
        public bool launchDeferredDeeplink = true;
        public bool printAttribution = true;

        static AdjustConfig s_config;
        static bool s_enabled = true;

        public static void start(AdjustConfig adjustConfig)
        {
            if (adjustConfig == null)
                return;

            s_config = adjustConfig;
            Console.WriteLine("Adjust started (" + adjustConfig.environment + ")");
            if (adjustConfig.sessionSuccessDelegate != null)
                adjustConfig.sessionSuccessDelegate(new AdjustSessionSuccess { Message = "Session tracked", Timestamp = Now() });
        }

        public static void setEnabled(bool enabled)
        {
            s_enabled = enabled;
        }

        public static bool isEnabled()
        {
            return s_config != null && s_enabled;
        }

        /// <summary>
        /// Prints the event to the console and calls the success delegate at once; the real SDK
        /// sends it to Adjust's servers and reports success or failure through the delegates
        /// afterwards.
        /// </summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (adjustEvent == null || !isEnabled())
                return;

            StringBuilder line = new StringBuilder("Adjust event " + adjustEvent.eventToken);
            foreach (var parameter in adjustEvent.callbackParameters)
                line.Append(' ').Append(parameter.Key).Append('=').Append(parameter.Value);
            foreach (var parameter in adjustEvent.partnerParameters)
                line.Append(" partner:").Append(parameter.Key).Append('=').Append(parameter.Value);
            if (adjustEvent.currency != null)
                line.Append(" revenue ").Append(adjustEvent.revenue.ToString(CultureInfo.InvariantCulture)).Append(' ').Append(adjustEvent.currency);
            Console.WriteLine(line.ToString());

            if (s_config.eventSuccessDelegate != null)
                s_config.eventSuccessDelegate(new AdjustEventSuccess { EventToken = adjustEvent.eventToken, Message = "Event tracked", Timestamp = Now() });
        }

        static string Now()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
        }
    }
}
