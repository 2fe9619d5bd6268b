namespace ZenveNo.Professional.Configuration
{
    /// <summary>
    /// Names of the settings that the analytics reports read.
    /// </summary>
    public static class ConfigConstsPro
    {
        /// <summary>
        /// The URL the analytics reports are POSTed to.
        /// </summary>
        public const string URL_ANALYTICS = "AnalyticsURL";

        /// <summary>
        /// The .NET date format of the session id (the local start time).
        /// </summary>
        public const string DATE_FORMAT = "DateFormat";

        public const string ACNM = "Acnm";

        public const string PRODUCT = "Product";

        public const string PROD_CODE = "ProdCode";

        public const string PRODUCT_VARIANT = "ProductVariant";
    }
}
