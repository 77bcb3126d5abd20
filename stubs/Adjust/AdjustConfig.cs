// Stand-in for the Adjust SDK's AdjustConfig: holds the settings and callbacks handed to Adjust.start.
using System;

namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        internal readonly string appToken;
        internal readonly AdjustEnvironment environment;
        internal readonly bool allowSuppressLogLevel;
        internal AdjustLogLevel logLevel = AdjustLogLevel.Info;
        internal bool sendInBackground;
        internal bool eventBufferingEnabled;
        internal bool launchDeferredDeeplink = true;
        internal Action<AdjustEventSuccess> eventSuccessDelegate;
        internal Action<AdjustEventFailure> eventFailureDelegate;
        internal Action<AdjustSessionSuccess> sessionSuccessDelegate;
        internal Action<AdjustSessionFailure> sessionFailureDelegate;
        internal Action<string> deferredDeeplinkDelegate;
        internal Action<AdjustAttribution> attributionChangedDelegate;

        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel)
        {
            this.appToken = appToken;
            this.environment = environment;
            this.allowSuppressLogLevel = allowSuppressLogLevel;
        }

        public void setLogLevel(AdjustLogLevel logLevel)
        {
            if (logLevel == AdjustLogLevel.Suppress && !allowSuppressLogLevel)
                logLevel = AdjustLogLevel.Assert;
            this.logLevel = logLevel;
        }

        public void setSendInBackground(bool sendInBackground) { this.sendInBackground = sendInBackground; }
        public void setEventBufferingEnabled(bool eventBufferingEnabled) { this.eventBufferingEnabled = eventBufferingEnabled; }
        public void setLaunchDeferredDeeplink(bool launchDeferredDeeplink) { this.launchDeferredDeeplink = launchDeferredDeeplink; }

        /// <summary>
        /// sceneName is ignored in this stub; in the real SDK it names the GameObject that receives
        /// native callbacks.
        /// </summary>
        public void setEventSuccessDelegate(Action<AdjustEventSuccess> d, string sceneName = "Adjust") { eventSuccessDelegate = d; }
        public void setEventFailureDelegate(Action<AdjustEventFailure> d, string sceneName = "Adjust") { eventFailureDelegate = d; }
        public void setSessionSuccessDelegate(Action<AdjustSessionSuccess> d, string sceneName = "Adjust") { sessionSuccessDelegate = d; }
        public void setSessionFailureDelegate(Action<AdjustSessionFailure> d, string sceneName = "Adjust") { sessionFailureDelegate = d; }
        public void setDeferredDeeplinkDelegate(Action<string> d, string sceneName = "Adjust") { deferredDeeplinkDelegate = d; }
        public void setAttributionChangedDelegate(Action<AdjustAttribution> d, string sceneName = "Adjust") { attributionChangedDelegate = d; }
    }
}
