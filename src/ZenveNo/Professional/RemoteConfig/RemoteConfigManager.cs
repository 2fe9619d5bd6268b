using System;
using System.Net;
using Networking;
using ZenveNo.Installation.Configuration;

namespace ZenveNo.Professional.RemoteConfig
{
    /// <summary>
    /// Fetches the dynamic and the remote config (Config XML documents) over HTTP and merges them
    /// into the settings.
    /// </summary>
    public class RemoteConfigManager
    {
        private static readonly RemoteConfigManager Manager = new RemoteConfigManager();

        private RemoteConfigManager()
        {
        }

        public static RemoteConfigManager GetManager()
        {
            return Manager;
        }

        /// <summary>
        /// Loads the config at the DynamicConfigURL setting. True when it was fetched and merged.
        /// </summary>
        public bool LoadDynamicConfig()
        {
            return LoadConfig(Constants.Settings.DynamicConfigURL);
        }

        /// <summary>
        /// Loads the config at the RemoteConfigURL setting. True when it was fetched and merged.
        /// </summary>
        public bool LoadRemoteConfig()
        {
            return LoadConfig(Constants.Settings.RemoteConfigURL);
        }

        /// <summary>
        /// False for an empty or non-HTTP URL, a failed fetch (empty body) or XML that does not parse.
        /// </summary>
        private static bool LoadConfig(string urlSetting)
        {
            string url = ConfigParser.GetConfig().GetStringValue(urlSetting, "");
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return false;
            }
            var request = WebRequest.Create(uri) as HttpWebRequest;
            if (request == null)
            {
                return false;
            }
            request.Method = "GET";

            string xml = new HttpHelper().Send(request);
            return !String.IsNullOrEmpty(xml) && ConfigParser.GetConfig().MergeXml(xml);
        }
    }
}
