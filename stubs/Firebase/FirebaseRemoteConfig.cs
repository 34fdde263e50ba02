// Stand-in for Firebase Remote Config (the old static API). There is no server: a fetch completes at
// once with nothing fetched, so every value comes from the in-app defaults.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

        public static ConfigSettings Settings { get; set; }

        public static void SetDefaults(IDictionary<string, object> defaultValues)
        {
            defaults.Clear();
            foreach (var pair in defaultValues)
                defaults[pair.Key] = pair.Value;
        }

        public static FetchTask FetchAsync(TimeSpan cacheExpiration)
        {
            return FetchTask.Completed();
        }

        // Nothing was fetched, so there is nothing to activate.
        public static bool ActivateFetched()
        {
            return false;
        }

        // A key without a default reads as an empty value.
        public static ConfigValue GetValue(string key)
        {
            object value;
            defaults.TryGetValue(key, out value);
            return new ConfigValue(value);
        }
    }

    // A completed fetch. Its continuation runs at once on the calling thread (not on a pool thread),
    // so the game's handler runs in step with the frame that started the fetch; an exception in the
    // handler ends up in the returned task, as with Task.ContinueWith.
    public class FetchTask : Task
    {
        FetchTask() : base(() => { })
        {
        }

        internal static FetchTask Completed()
        {
            var task = new FetchTask();
            task.RunSynchronously();
            return task;
        }

        public new Task ContinueWith(Action<Task> continuationAction)
        {
            return base.ContinueWith(continuationAction, TaskContinuationOptions.ExecuteSynchronously);
        }
    }

    public struct ConfigSettings
    {
        public bool IsDeveloperMode { get; set; }
    }

    public struct ConfigValue
    {
        readonly object value;

        internal ConfigValue(object value)
        {
            this.value = value;
        }

        // Booleans read as "true"/"false", numbers in invariant culture.
        public string StringValue
        {
            get
            {
                if (value == null)
                    return string.Empty;
                if (value is bool)
                    return (bool)value ? "true" : "false";
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
