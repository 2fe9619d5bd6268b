/*
 * Holds the names shared across the installer: the keys under which settings are read from the
 * configuration and the command line, a language code, the value that switches on the dynamic
 * config, numeric event ids for EventManager, and the parameter and event names used in analytics
 * reports. Keeping them here lets every reader and writer of a setting use one spelling.
 */
namespace ZenveNo.Installation.Configuration
{
    public static class Constants
    {
        public static class Settings
        {
            public const string Locale = "Locale";
            public const string LoadDynamicConfigKey = "LoadDynamicConfigKey";
            public const string DynamicConfigURL = "DynamicConfigURL";
            public const string RemoteConfigURL = "RemoteConfigURL";
            public const string DownloadURL = "DownloadURL";
            public const string ExeInstallerURL = "ExeInstallerURL";
            /// <summary>
            /// Lookups use the string value, not the identifier, and the two differ here:
            /// Cache_Folder_Local_CSV looks up CacheFolderLocalCSV.
            /// </summary>
            public const string Cache_Folder_Local_CSV = "CacheFolderLocalCSV";
            public const string Cache_Folder_Local_XML = "CacheFolderLocalXML";
        }

        public static class Languages
        {
            public const string enUS = "en-US";
        }

        public static class DynamicConfigKey
        {
            /// <summary>
            /// The LoadDynamicConfigKey setting must hold exactly this for the dynamic config to be
            /// fetched.
            /// </summary>
            public const string DynamicConfigKeyExpected = "LoadDynamicConfig";
        }

        public static class EventId
        {
            /// <summary>
            /// Raised when the installation of every package has ended.
            /// </summary>
            public const int InstallerProcessFinished = 1;
        }

        public static class Analytics
        {
            public const string CATEGORY = "category";
            public const string PRODUCT_ID = "product_id";
            public const string VERSION = "mw_version";

            public const int MarketingWizardsVersion = 1;

            public static class EventTypes
            {
                public const string RemoteConfigDownloadURL = "remote_config_download_url";
                public const string CacheFolderLocalCSV = "cache_folder_local_csv";
                public const string CacheFolderLocalXml = "cache_folder_local_xml";
                public const string ExeInstallerURL = "exe_installer_url";
            }
        }
    }
}
