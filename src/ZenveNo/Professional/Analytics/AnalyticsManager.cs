/*
 * Gathers telemetry parameters and sends them as reports through AnalyticsClient objects. One
 * process-wide manager holds base parameters, made from a hashed user id, a session id taken from
 * the start time, product configuration values, the version and the OS name. Every report merges
 * these base parameters with the caller's values, a message counter and the key from GetSecKey.
 * The baseParams dictionary is also the lock that guards debugDict, clients and the counter.
 * FinalizeReports waits until no created client reports a pending time below 15000 ms.
 */
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;
using ZenveNo.Professional.Configuration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace ZenveNo.Professional.Analytics
{
    public class AnalyticsManager
    {
        public static class Parameter
        {
            public const string Id = "id";
            public const string SessionId = "session_id";
            public const string ACNM = "acnm";
            public const string Product = "product";
            public const string ProdCode = "prod_code";
            public const string MainTitle = "main_title";
            public const string ProdVariant = "prod_variant";
            public const string Version = "version";
            public const string OsVer = "osv";
            public const string CountryCode = "cc";
            public const string Package = "package";
            public const string ProductType = "product_type";
            public const string UrlProduct = "url_product";
            public const string Event = "event";
            public const string Error = "error";
            public const string ErrorMessage = "error_message";
            public const string ProductResult = "product_result";
            public const string ProductExitcode = "product_exitcode";
            public const string Params = "params";
            public const string FileHash = "file_hash";
            public const string FileSize = "file_size";
            public const string FileUrl = "file_url";
            public const string MessageCounter = "message_counter";
            public const string DebugNodeHeader = "debug";
            public const string Day = "day";
            public const string Laptop = "laptop";
            public const string Battery = "battery";
            public const string ExecutionMode = "execution_mode";
            public const string RamMb = "ram_mb";
            public const string AsRequestId = "as_request_id";
            public const string Checkbox = "checkbox";
            public const string MinsSinceRestart = "mins_since_restart";
            public const string IsOS64 = "is64";
            public const string QuitPage = "quit_page";
            public const string UILang = "ui_lang";
            public const string RequirementType = "requirement_type";
            public const string RequirementDelta = "requirement_delta";
            public const string Position = "position";
            public const string Skin = "skin";
            public const string GroupName = "group_name";
        }

        public static class ProductTypes
        {
            public const string Main = "main";
            public const string Optional = "optional";
        }
        
        /// <summary>
        /// Built on the first AddDebugParams call and reused afterward. Only the uptime entry is
        /// refreshed on later calls.
        /// </summary>
        private Dictionary<string, string> debugDict;

        /// <summary>
        /// Merged into every report, and also the object locked by every method that touches shared
        /// state.
        /// </summary>
        private readonly Dictionary<string, string> baseParams;

        /// <summary>
        /// Holds each client that Report creates so FinalizeReports can poll them. Clients are
        /// never removed.
        /// </summary>
        private readonly List<AnalyticsClient> clients;

        private readonly string analyticsUrl;

        /// <summary>
        /// Incremented once per report, so the first report carries "1".
        /// </summary>
        private int counter = 0;

        /// <summary>
        /// Read when each client is constructed, so a change only affects reports made afterward.
        /// </summary>
        internal bool Enabled = true;

        private static AnalyticsManager manager;

        private static readonly object managerLock = new object();

        /// <summary>
        /// Lazy singleton, built under a lock so that threads making the first call at once share
        /// one manager, with one session id and counter.
        /// </summary>
        public static AnalyticsManager GetManager()
        {
            lock (managerLock)
            {
                if (manager == null)
                {
                    manager = new AnalyticsManager();
                }
                return manager;
            }
        }

        private AnalyticsManager()
        {
            baseParams = new Dictionary<string, string>();

            // The id is the current Windows user's SID hashed together with the analytics URL, so
            // the same user and URL give the same id on every run.
            AddBaseParam(Parameter.Id, CryptUtils.ComputeHash(WindowsIdentity.GetCurrent().User.Value, ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.URL_ANALYTICS, "")));
            AddBaseParam(Parameter.SessionId, DateTime.Now.ToString(ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.DATE_FORMAT, ""), CultureInfo.InvariantCulture));
            AddBaseParam(Parameter.ACNM, ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.ACNM, ""));
            AddBaseParam(Parameter.Product, ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.PRODUCT, ""));
            AddBaseParam(Parameter.ProdCode, ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.PROD_CODE, ""));
            AddBaseParam(Parameter.MainTitle, ConfigParser.GetConfig().GetConfigValue(ConfigConsts.PRODUCT_TITLE, ""));
            AddBaseParam(Parameter.ProdVariant, ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.PRODUCT_VARIANT, ""));
            AddBaseParam(Parameter.Version, AssemblyUtils.GetFileVersion(ResourcesUtils.libraryAssembly));
            AddBaseParam(Parameter.OsVer, HardwareUtils.Instance.OsName());

            // The same configured value feeds both the id hash and the host part of GetSecKey.
            analyticsUrl = ConfigParser.GetConfig().GetConfigValue(ConfigConstsPro.URL_ANALYTICS, "");

            clients = new List<AnalyticsClient>();
        }

        /// <summary>
        /// Every accepted value is also written to the configuration. Because AddParam skips blank
        /// values, a blank value with override allowed removes the old entry without adding a new
        /// one. The blank value is still written to the configuration.
        /// </summary>
        public void AddBaseParam(string key, string value, bool canOverride = true)
        {
            lock (baseParams)
            {
                if (!canOverride && baseParams.ContainsKey(key))
                {
                    return;
                }

                if (baseParams.ContainsKey(key))
                {
                    baseParams.Remove(key);
                }
                AddParam(baseParams, key, value);
                ConfigParser.GetConfig().SetConfigValue(key, value);
            }
        }

        /// <summary>
        /// Adds a "debug" entry to the caller's dictionary, holding the debug values as JSON.
        /// </summary>
        public void AddDebugParams(Dictionary<string, string> dict)
        {
            // debugDict is shared by every caller, so it is filled and read under the manager's lock.
            lock (baseParams)
            {
                // check that the local debug variables are present in the dict first
                if (debugDict == null)
                {
                    debugDict = new Dictionary<string, string>();
                    AddParam(debugDict, Parameter.Day, OSUtils.UserAccountAgeInDays().ToString());
                    if (HardwareUtils.Instance.LidPresent())
                    {
                        // The value is the key name itself. The battery entry is added only when
                        // the machine also has a lid.
                        AddParam(debugDict, Parameter.Laptop, Parameter.Laptop);
                        if (HardwareUtils.Instance.OnBattery())
                        {
                            AddParam(debugDict, Parameter.Battery, Parameter.Battery);
                        }
                    }
                    AddParam(debugDict, Parameter.IsOS64, OSUtils.Is64BitOperatingSystem() ? Parameter.IsOS64 : "no");

                    // The first three letters of the parent process name decide the execution mode.
                    // A shorter name is padded with spaces, and a missing parent gives null; both
                    // fall to the default mode 5.
                    string parent = ProcessUtils.Parent(Process.GetCurrentProcess())?.ProcessName.ToLower().PadRight(3).Substring(0, 3);
                    int execMode;
                    // A parent named "services" gives "ser" and mode 2, and "winlogon" gives "win"
                    // and mode 4.
                    switch (parent)
                    {
                        case "exe":
                            execMode = 1;
                            break;
                        case "ser":
                            execMode = 2;
                            break;
                        case "tas":
                            execMode = 3;
                            break;
                        case "win":
                            execMode = 4;
                            break;
                        default:
                            execMode = 5;
                            break;
                    }
                    AddParam(debugDict, Parameter.ExecutionMode, execMode.ToString());
                    AddParam(debugDict, Parameter.RamMb, HardwareUtils.Instance.TotalPhysicalRamInMB().ToString());
                }
                // Refreshed on every call, outside the one-time setup above.
                AddParam(debugDict, Parameter.MinsSinceRestart, OSUtils.GetUpTimeInMinutes().ToString());

                // The JSON is already escaped, so escaping is turned off here.
                AddParam(dict, Parameter.DebugNodeHeader, JSONParser.DictionaryToJson(debugDict), true, false);
            }
        }

        /// <summary>
        /// Blank or whitespace values are ignored, even when override is allowed, so any existing
        /// entry stays. Values are JSON-escaped unless escape is false.
        /// </summary>
        public static void AddParam(Dictionary<string, string> dict, string key, string value, bool canOverride = true, bool escape = true)
        {
            if (String.IsNullOrWhiteSpace(value))
            {
                return;
            }

            if (!canOverride && dict.ContainsKey(key))
            {
                return;
            }

            if (dict.ContainsKey(key))
            {
                dict.Remove(key);
            }

            if (escape)
            {
                value = JSONParser.Escape(value);
            }

            dict.Add(key, value);
        }

        public void Report(Dictionary<string, string> additionalParam)
        {
            lock (baseParams)
            {
                // ToDictionary throws on duplicate keys, so additionalParam must not repeat a base
                // key such as "id".
                var param = baseParams.Concat(additionalParam).ToDictionary(x => x.Key, x => x.Value);

                Interlocked.Increment(ref counter);
                AddParam(param, Parameter.MessageCounter, counter.ToString());

                // The key is computed again for each report from the current base values.
                AnalyticsClient c = new AnalyticsClient(analyticsUrl, param, Enabled, GetSecKey());
                clients.Add(c);

                c.ReportAnalytics();
            }
        }

        public string GetSecKey()
        {
            // The key is built as Base64(installId + sessionId + host). For example "ab" + "cd" +
            // "x.com" is encoded as the Base64 of "abcdx.com". It throws if Id was never set,
            // because AddParam skips blank values. A URL that is not set or not absolute has no host.
            Uri uri;
            string host = Uri.TryCreate(analyticsUrl, UriKind.Absolute, out uri) ? uri.Host : "";
            // Missing SessionId throws in the same way as a missing Id.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(baseParams[Parameter.Id] + baseParams[Parameter.SessionId] + host)); // installationId + sessionId + domain
        }

        /// <summary>
        /// Polls every 300 ms and returns at once when there are no clients. The lock is released
        /// before sleeping so Report can still add clients.
        /// </summary>
        public void FinalizeReports()
        {
            while (true)
            {
                bool retry = false;
                // Report adds clients under the same lock.
                lock (baseParams)
                {
                    foreach (var client in clients)
                    {
                        // A single client below 15000 ms is enough to keep waiting.
                        retry |= client.GetPendingTimeInMs() < 15000;
                    }
                }
                if (!retry)
                {
                    return;
                }
                Thread.Sleep(300);
            }
        }
    }
}
