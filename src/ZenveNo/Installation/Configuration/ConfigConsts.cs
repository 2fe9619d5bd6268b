namespace ZenveNo.Installation.Configuration
{
    /// <summary>
    /// Names of the settings that the installer core reads.
    /// </summary>
    public static class ConfigConsts
    {
        /// <summary>
        /// Prefix of the settings that hold the values of {NAME} variables.
        /// </summary>
        public const string VARIABLE_PREFIX = "Var.";

        public const string PRODUCT_TITLE = "ProductTitle";
        public const string PRODUCT_VERSION = "ProductVersion";
        public const string UNINSTALL_DISPLAY_NAME = "UninstallDisplayName";
        public const string DEFAULT_INSTALLATION_DIR = "DefaultInstallationDir";
        public const string ADDITIONAL_RUN_PARAMS = "AdditionalRunParams";
        public const string REMOTE_LAYOUTS_RESOURCES_MAX_GRACETIME_MS = "RemoteLayoutsResourcesMaxGraceTimeMs";

        /// <summary>
        /// Settings without which the installer shows the configuration error page.
        /// </summary>
        public static readonly string[] ConfigMandatory =
        {
            PRODUCT_TITLE,
            ZenveNo.Professional.Configuration.ConfigConstsPro.URL_ANALYTICS,
            ZenveNo.Professional.Configuration.ConfigConstsPro.DATE_FORMAT
        };
    }

    /// <summary>
    /// Names of the settings that the pages read.
    /// </summary>
    public static class CnfParameters
    {
        public const string SHADOW_INACTIVECOLOR = "ShadowInactiveColor";
        public const string SHADOW_ACTIVECOLOR = "ShadowActiveColor";
        public const string FINISHPAGE_EXE = "FinishPageExe";
    }
}
