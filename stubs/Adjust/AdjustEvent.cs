// Stand-in for the Adjust SDK's AdjustEvent: an event token with its parameters and revenue.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string eventToken;
        internal readonly List<KeyValuePair<string, string>> callbackParameters = new List<KeyValuePair<string, string>>();
        internal readonly List<KeyValuePair<string, string>> partnerParameters = new List<KeyValuePair<string, string>>();
        internal double revenue;
        internal string currency;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public void addCallbackParameter(string key, string value)
        {
            callbackParameters.Add(new KeyValuePair<string, string>(key, value));
        }

        public void addPartnerParameter(string key, string value)
        {
            partnerParameters.Add(new KeyValuePair<string, string>(key, value));
        }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }
    }
}
