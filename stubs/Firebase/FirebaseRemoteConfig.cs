// Stand-in for Firebase Remote Config (the old static API). The server is a JSON file of key -> value
// whose path is in the environment variable GAME_REMOTE_CONFIG; without it the server holds no values.
// A fetch reads the file at once (a missing or broken file fails the fetch), ActivateFetched makes the
// fetched values visible, and a key they lack reads as its in-app default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        static Dictionary<string, object> fetched, active = new Dictionary<string, object>();

        public static ConfigSettings Settings { get; set; }

        public static void SetDefaults(IDictionary<string, object> defaultValues)
        {
            defaults.Clear();
            foreach (var pair in defaultValues)
                defaults[pair.Key] = pair.Value;
        }

        public static FetchTask FetchAsync(TimeSpan cacheExpiration)
        {
            return FetchTask.Completed(() => fetched = Served());
        }

        // The server's values as strings, as the server keeps them (a JSON string without its quotes).
        static Dictionary<string, object> Served()
        {
            var values = new Dictionary<string, object>();
            string path = Environment.GetEnvironmentVariable("GAME_REMOTE_CONFIG");
            if (string.IsNullOrEmpty(path))
                return values;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            return values;
        }

        // False when there is no fetch that has not been activated yet.
        public static bool ActivateFetched()
        {
            if (fetched == null)
                return false;
            active = fetched;
            fetched = null;
            return true;
        }

        // A key without a fetched value or a default reads as an empty value.
        public static ConfigValue GetValue(string key)
        {
            object value;
            if (!active.TryGetValue(key, out value))
                defaults.TryGetValue(key, out value);
            return new ConfigValue(value);
        }
    }

    // A completed fetch: the work runs at once, and an exception in it faults the task. Its
    // continuation runs at once on the calling thread (not on a pool thread), so the game's handler
    // runs in step with the frame that started the fetch; an exception in the handler ends up in the
    // returned task, as with Task.ContinueWith. With a scheduler it runs at once too where that
    // scheduler may run it inline (one made from the calling thread's synchronization context).
    public class FetchTask : Task
    {
        FetchTask(Action work) : base(work)
        {
        }

        internal static FetchTask Completed(Action work)
        {
            var task = new FetchTask(work);
            task.RunSynchronously();
            return task;
        }

        public new Task ContinueWith(Action<Task> continuationAction)
        {
            return base.ContinueWith(continuationAction, TaskContinuationOptions.ExecuteSynchronously);
        }

        public new Task ContinueWith(Action<Task> continuationAction, TaskScheduler scheduler)
        {
            return base.ContinueWith(continuationAction, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, scheduler);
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
