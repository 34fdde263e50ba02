// Stand-in for the Facebook SDK's FB.LogAppEvent. Nothing is sent anywhere: the event is written to the log.
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string args = parameters == null ? string.Empty
                : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            UnityEngine.Debug.Log("[FB] " + logEvent + (valueToSum.HasValue ? " value=" + valueToSum.Value : string.Empty) + " {" + args + "}");
        }
    }
}
