/*
 * Wraps the Adjust analytics SDK behind static calls that forward to the singleton and do nothing
 * without an instance. Awake takes the Adjust component on the same GameObject. Initialize copies
 * that component's inspector settings into an AdjustConfig, registers result callbacks if
 * printAttribution is set, then starts and enables the SDK. The event methods build an AdjustEvent
 * from a token and URL-escape each key/value pair into callback or partner parameters. They set
 * revenue where asked and send the event with trackEvent.
 */
using UnityEngine;
using com.adjust.sdk;
using Eppy;

public partial class SeldevelUserEventManager : Singleton<SeldevelUserEventManager>
{
    /// <summary>
    /// Source of the appToken, environment, log level and other settings read by
    /// InternalInitialize; fetched in Awake, so Initialize needs the component on this GameObject.
    /// </summary>
    private com.adjust.sdk.Adjust m_adjustComponent;

    public static void Initialize()
    {
        instance?.InternalInitialize();
    }

    public static void AddEvent(string eventToken)
    {
        // Passes null parameters, which the internal method treats like an empty list.
        instance?.InternalAddEventWithCallbackParameters(eventToken, null);
    }

    /// <summary>
    /// Sends its pairs as callback parameters through the same path as
    /// AddEventWithCallbackParameters.
    /// </summary>
    public static void AddEventWithCustomParameters(string eventToken, params Tuple<string, string>[] parameters)
    {
        instance?.InternalAddEventWithCallbackParameters(eventToken, parameters);
    }

    public static void AddEventWithCallbackParameters(string eventToken, params Tuple<string, string>[] parameters)
    {
        instance?.InternalAddEventWithCallbackParameters(eventToken, parameters);
    }

    /// <summary>
    /// Amount and currency are attached after the pairs, then the event is sent.
    /// </summary>
    public static void AddEventWithRevenueParameters(string eventToken, float amount, string currency, params Tuple<string, string>[] parameters)
    {
        instance?.InternalAddEventWithRevenueParameters(eventToken, amount, currency, parameters);
    }

    protected override void Awake()
    {
        base.Awake();
        m_adjustComponent = GetComponent<com.adjust.sdk.Adjust>();
        DontDestroyOnLoad(this);
    }

    private void InternalInitialize()
    {
        // The third argument is true only when the configured level is Suppress, which the SDK
        // needs before it accepts that level.
        var adjustConfig = new AdjustConfig(
            m_adjustComponent.appToken,
            m_adjustComponent.environment,
            m_adjustComponent.logLevel == AdjustLogLevel.Suppress);

        adjustConfig.setLogLevel(m_adjustComponent.logLevel);
        adjustConfig.setSendInBackground(m_adjustComponent.sendInBackground);
        adjustConfig.setEventBufferingEnabled(m_adjustComponent.eventBuffering);
        adjustConfig.setLaunchDeferredDeeplink(m_adjustComponent.launchDeferredDeeplink);

        // Result delegates are registered only when printAttribution is set; the second argument
        // names the GameObject that receives the native callbacks.
        if (m_adjustComponent.printAttribution)
        {
            // Attribution changed delegate will only be launched when new attribution information is available
            adjustConfig.setEventSuccessDelegate(EventSuccessCallback, "Adjust");
            adjustConfig.setEventFailureDelegate(EventFailureCallback, "Adjust");
            adjustConfig.setSessionSuccessDelegate(SessionSuccessCallback, "Adjust");
            adjustConfig.setSessionFailureDelegate(SessionFailureCallback, "Adjust");
            adjustConfig.setDeferredDeeplinkDelegate(DeferredDeeplinkCallback, "Adjust");
            adjustConfig.setAttributionChangedDelegate(AttributionChangedCallback, "Adjust");
        }
        // Start uses the config as built above; setEnabled(true) then turns tracking on even if it
        // was disabled before.
        com.adjust.sdk.Adjust.start(adjustConfig);
        com.adjust.sdk.Adjust.setEnabled(true);
    }

    /// <summary>
    /// Reports whether the Adjust SDK is enabled, not whether the network is reachable.
    /// </summary>
    public static bool IsConnected()
    {
        return com.adjust.sdk.Adjust.isEnabled();
    }

    /// <summary>
    /// Called by the SDK with a tracked event's result; each payload field is null-checked
    /// separately.
    /// </summary>
    private void EventSuccessCallback(AdjustEventSuccess eventSuccessData)
    {
        if (eventSuccessData.Message != null)
        {
        }

        if (eventSuccessData.Timestamp != null)
        {
        }

        if (eventSuccessData.Adid != null)
        {
        }

        if (eventSuccessData.EventToken != null)
        {
        }

        if (eventSuccessData.JsonResponse != null)
        {
        }
    }

    private void EventFailureCallback(AdjustEventFailure eventFailureData)
    {
        if (eventFailureData.Message != null)
        {
        }

        if (eventFailureData.Timestamp != null)
        {
        }

        if (eventFailureData.Adid != null)
        {
        }

        if (eventFailureData.EventToken != null)
        {
        }

        if (eventFailureData.JsonResponse != null)
        {
        }
    }

    private void SessionSuccessCallback(AdjustSessionSuccess sessionSuccessData)
    {
        if (sessionSuccessData.Message != null)
        {
        }

        if (sessionSuccessData.Timestamp != null)
        {
        }

        if (sessionSuccessData.Adid != null)
        {
        }

        if (sessionSuccessData.JsonResponse != null)
        {
        }
    }

    private void SessionFailureCallback(AdjustSessionFailure sessionFailureData)
    {
        if (sessionFailureData.Message != null)
        {
        }

        if (sessionFailureData.Timestamp != null)
        {
        }

        if (sessionFailureData.Adid != null)
        {
        }

        if (sessionFailureData.JsonResponse != null)
        {
        }
    }

    private void DeferredDeeplinkCallback(string deeplinkURL)
    {
        if (deeplinkURL != null)
        {
        }
    }

    private void AttributionChangedCallback(AdjustAttribution attributionData)
    {
        if (attributionData.trackerName != null)
        {
        }

        if (attributionData.trackerToken != null)
        {
        }

        if (attributionData.network != null)
        {
        }

        if (attributionData.campaign != null)
        {
        }

        if (attributionData.adgroup != null)
        {
        }

        if (attributionData.creative != null)
        {
        }

        if (attributionData.clickLabel != null)
        {
        }

        if (attributionData.adid != null)
        {
        }
    }

    private void InternalAddEventWithPartnerParameters(string eventToken, Tuple<string, string>[] parameters)
    {
        // A fresh event per call, so parameters never carry over between calls.
        AdjustEvent adjustEvent = new AdjustEvent(eventToken);

        if (Util.IsNull(adjustEvent) == false)
        {
            // A null or empty array sends the event with no parameters.
            if (Util.IsNull(parameters) == false && parameters.Length > 0)
            {
                foreach (var parameter in parameters)
                {
                    // Format URL Encode
                    adjustEvent.addPartnerParameter(WWW.EscapeURL(parameter.Item1), WWW.EscapeURL(parameter.Item2));
                }
            }

            com.adjust.sdk.Adjust.trackEvent(adjustEvent);
        }

        adjustEvent = null;
    }

    private void InternalAddEventWithCallbackParameters(string eventToken, params Tuple<string, string>[] parameters)
    {
        AdjustEvent adjustEvent = new AdjustEvent(eventToken);

        if (Util.IsNull(adjustEvent) == false)
        {
            if (Util.IsNull(parameters) == false && parameters.Length > 0)
            {
                // Same escaping and null handling as the partner path, but the pairs go into
                // callback parameters.
                foreach (var parameter in parameters)
                {
                    // Format URL Encode
                    adjustEvent.addCallbackParameter(WWW.EscapeURL(parameter.Item1), WWW.EscapeURL(parameter.Item2));
                }
            }

            com.adjust.sdk.Adjust.trackEvent(adjustEvent);
        }

        adjustEvent = null;
    }

    private void InternalAddEventWithRevenueParameters(string eventToken, float amount, string currency, params Tuple<string, string>[] parameters)
    {
        AdjustEvent adjustEvent = new AdjustEvent(eventToken);

        if (Util.IsNull(adjustEvent) == false)
        {
            if (Util.IsNull(parameters) == false && parameters.Length > 0)
            {
                foreach (var parameter in parameters)
                {
                    // Format URL Encode
                    adjustEvent.addCallbackParameter(WWW.EscapeURL(parameter.Item1), WWW.EscapeURL(parameter.Item2));
                }
            }

            // Revenue is set after the parameters and before trackEvent, so the single tracked
            // event carries both.
            adjustEvent.setRevenue(amount, currency);

            com.adjust.sdk.Adjust.trackEvent(adjustEvent);
        }

        adjustEvent = null;
    }
}
