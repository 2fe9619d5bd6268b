using System.Collections.Generic;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;
using ZenveNo.Professional.Analytics;

namespace AnalyticsReporting
{
    class AnalyticsReporter
    {
        /// <summary>
        /// Sends one analytics event for a known step: 1 is the download URL, 2 the CSV cache
        /// folder, 3 the XML cache folder and 4 the installer URL. Any other number, or an empty
        /// setting, sends nothing and returns false.
        /// </summary>
        public static bool ReportStep(int step)
        {
            bool result = false;

            Dictionary<string, string> extraParams = new Dictionary<string, string>();

            string productUri = string.Empty;
            string eventAnalyticsAction = string.Empty;

            switch (step)
            {
                case 1:
                    productUri = ConfigParser.GetConfig().GetStringValue(Constants.Settings.DownloadURL, "");
                    eventAnalyticsAction = Constants.Analytics.EventTypes.RemoteConfigDownloadURL;
                    break;
                case 2:
                    productUri = ConfigParser.GetConfig().GetStringValue(Constants.Settings.Cache_Folder_Local_CSV, "");
                    eventAnalyticsAction = Constants.Analytics.EventTypes.CacheFolderLocalCSV;
                    break;
                case 3:
                    productUri = ConfigParser.GetConfig().GetStringValue(Constants.Settings.Cache_Folder_Local_XML, "");
                    eventAnalyticsAction = Constants.Analytics.EventTypes.CacheFolderLocalXml;
                    break;
                case 4:                
                    productUri = ConfigParser.GetConfig().GetStringValue(Constants.Settings.ExeInstallerURL, "");
                    eventAnalyticsAction = Constants.Analytics.EventTypes.ExeInstallerURL;
                    break;
            }

            // The setting's value is reported as the product id, so a step is only reported when
            // the setting has a value.
            if (!string.IsNullOrEmpty(productUri))
            {
                AnalyticsManager.AddParam(extraParams, Constants.Analytics.CATEGORY, eventAnalyticsAction, true, true);
                AnalyticsManager.AddParam(extraParams, Constants.Analytics.PRODUCT_ID, productUri, true, true);
                AnalyticsManager.AddParam(extraParams, Constants.Analytics.VERSION, Constants.Analytics.MarketingWizardsVersion.ToString(), true, true);
                AnalyticsManager.GetManager().Report(extraParams);
                result = true;
            }
            return result;
        }
    }
}
