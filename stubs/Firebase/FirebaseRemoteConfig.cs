// Replacement for Firebase Remote Config: the server's part is a local file of key=value lines,
// named by the environment variable REMOTE_CONFIG_FILE. A fetch reads it; with the variable unset
// or the file unreadable the fetch fails. Safe to call from worker threads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }

    public enum FetchFailureReason { Throttled, Error }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public class ConfigValue
    {
        readonly string text;

        internal ConfigValue(string text) { this.text = text; }

        public bool BooleanValue
        {
            get
            {
                string t = (text ?? "").Trim().ToLowerInvariant();
                return t == "true" || t == "1" || t == "yes" || t == "y" || t == "on";
            }
        }
    }

    public static class FirebaseRemoteConfig
    {
        public const string FileVariable = "REMOTE_CONFIG_FILE";

        static readonly object gate = new object();
        static Dictionary<string, string> defaults = new Dictionary<string, string>();
        static Dictionary<string, string> fetched;
        static Dictionary<string, string> active = new Dictionary<string, string>();
        static ConfigInfo info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        public static ConfigInfo Info { get { lock (gate) return info; } }

        public static void SetDefaults(IDictionary<string, object> values)
        {
            var d = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> v in values)
                d[v.Key] = Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture);
            lock (gate)
                defaults = d;
        }

        public static Task FetchAsync()
        {
            return Task.Run(() =>
            {
                string path = Environment.GetEnvironmentVariable(FileVariable);
                var values = new Dictionary<string, string>();
                try
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0)
                            values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
                catch (Exception)
                {
                    lock (gate)
                        info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Failure, LastFetchFailureReason = FetchFailureReason.Error };
                    throw new IOException("Remote config file not readable: " + (path ?? "(" + FileVariable + " unset)"));
                }
                lock (gate)
                {
                    fetched = values;
                    info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success, FetchTime = DateTime.Now };
                }
            });
        }

        /// Fetched values count only from here on.
        public static bool ActivateFetched()
        {
            lock (gate)
            {
                if (fetched == null)
                    return false;
                active = fetched;
                fetched = null;
                return true;
            }
        }

        public static ConfigValue GetValue(string key)
        {
            string text;
            lock (gate)
            {
                if (!active.TryGetValue(key, out text))
                    defaults.TryGetValue(key, out text);
            }
            return new ConfigValue(text);
        }
    }
}
