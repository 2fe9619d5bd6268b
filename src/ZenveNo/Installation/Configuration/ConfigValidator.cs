namespace ZenveNo.Installation.Configuration
{
    /// <summary>
    /// Validates mandatory config entries
    /// </summary>
    public class ConfigValidator
    {
        protected ConfigParser _configParser;

        /// <summary>
        /// Mandatory config validation
        /// </summary>
        /// <returns>
        /// <b>True</b> - Mandatory config validation dosen't have errors.
        /// <br/><b>False</b> - Mandatory config validation have errors.
        /// </returns>
        public virtual bool Validate()
        {
            _configParser = ConfigParser.GetConfig();

            // Passes only when no mandatory entry is missing or empty.
            return string.IsNullOrEmpty(ValidateMandatoryConfigEntries(ConfigConsts.ConfigMandatory));
        }

        /// <summary>
        /// Validates mandatory config entries
        /// </summary>
        /// <param name="mandatoryEntries"> Array of mandatory entries</param>
        protected string ValidateMandatoryConfigEntries(string[] mandatoryEntries)
        {
            // Builds one message that lists every missing entry, separated by commas. An empty
            // result means all entries are present.
            var invalidField = string.Empty;

            foreach (var configEntry in mandatoryEntries)
            {
                if (string.IsNullOrEmpty(_configParser.GetConfigValue(configEntry, "")))
                {
                    if (string.IsNullOrEmpty(invalidField))
                    {
                        invalidField = "There should be specified mandatory config entries : ";
                    }
                    else
                    {
                        invalidField += ", ";
                    }

                    invalidField += configEntry;
                }
            }

            return invalidField;
        }
    }
}
