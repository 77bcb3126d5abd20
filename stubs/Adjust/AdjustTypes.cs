// Stand-in for the Adjust SDK's enums and callback data classes.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Sandbox, Production }

    public enum AdjustLogLevel { Verbose = 1, Debug, Info, Warn, Error, Assert, Suppress }

    /// <summary>
    /// These callback classes are plain field holders here; the SDK's own versions also build
    /// themselves from the native layer's response data.
    /// </summary>
    public class AdjustEventSuccess
    {
        public string Message;
        public string Timestamp;
        public string Adid;
        public string EventToken;
        public Dictionary<string, object> JsonResponse;
    }

    public class AdjustEventFailure
    {
        public string Message;
        public string Timestamp;
        public string Adid;
        public string EventToken;
        public Dictionary<string, object> JsonResponse;
    }

    public class AdjustSessionSuccess
    {
        public string Message;
        public string Timestamp;
        public string Adid;
        public Dictionary<string, object> JsonResponse;
    }

    public class AdjustSessionFailure
    {
        public string Message;
        public string Timestamp;
        public string Adid;
        public Dictionary<string, object> JsonResponse;
    }

    public class AdjustAttribution
    {
        public string trackerToken;
        public string trackerName;
        public string network;
        public string campaign;
        public string adgroup;
        public string creative;
        public string clickLabel;
        public string adid;
    }
}
