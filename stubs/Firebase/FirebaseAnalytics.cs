// Stand-in for Firebase Analytics. Nothing is sent anywhere: each event is written to the log.
using System.Linq;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventEarnVirtualCurrency = "earn_virtual_currency";
        public const string EventSpendVirtualCurrency = "spend_virtual_currency";
        public const string ParameterVirtualCurrencyName = "virtual_currency_name";
        public const string ParameterValue = "value";

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string args = parameters == null ? string.Empty
                : string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value));
            UnityEngine.Debug.Log("[FirebaseAnalytics] " + name + " {" + args + "}");
        }
    }

    public class Parameter
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }
    }
}
