using System;
using System.Collections.Generic;

namespace ConfigOverrides
{
    /// <summary>
    /// Configuration consts responsible for variable substitutions.
    /// Consts are used to substitute a custom value for all of the configured variables.
    /// Variables store: {R.0} as NAME, RND-RND-RND as VALUE
    /// </summary>
    class ConfigValueStore
    {
        /// <summary>
        /// key: 'resKey': variable name
        /// </summary>
        private readonly Dictionary<string, string> _variables;

        /// <summary>
        /// Current datetime: {Const.0} as NAME, 12.12.2012 8:54:17 as VALUE
        /// </summary>
        private readonly string _currentDateTime;

        /// <summary>
        /// Milliseconds since the Unix epoch (UTC): {Const.1} as NAME, 1342429257801 as VALUE
        /// </summary>
        private readonly string _unixTimeMs;

        /// <summary>
        /// OS version: {Const.2} as NAME, windows-xp-32bit as VALUE
        /// </summary>
        private readonly string _osVersion;

        /// <summary>
        /// Hardware manufacturer: {Const.3} as NAME, Sony as VALUE
        /// </summary>
        private readonly string _hardwareManufacturer;

        /// <summary>
        /// Reading a key resolves it, and writing a key stores a runtime variable. The variable
        /// prefix is optional in both cases.
        /// </summary>
        public string this[string key]
        {
            get
            {
                return ResolveValue(key);
            }

            set
            {
                StoreValue(key, value);
            }
        }

        public void StoreValue(string resKey, string resVal)
        {
            _variables[StripPrefix(resKey)] = resVal;
        }
        /// <summary>
        /// Lookup order is stored variables, then built-in Const values, then the config value
        /// stored under the prefixed key. A miss returns an empty string.
        /// </summary>
        public string ResolveValue(string resKey)
        {
            resKey = StripPrefix(resKey);

            if (_variables.ContainsKey(resKey))
            {
                return _variables[resKey];
            }

            var constValue = GetConstValue(resKey);

            // A constant whose value is empty falls through to the config lookup.
            if (!string.IsNullOrEmpty(constValue))
            {
                return constValue;
            }

            return ZenveNo.Installation.Configuration.ConfigParser.GetConfig().GetStringValue(
                ZenveNo.Installation.Configuration.ConfigConsts.VARIABLE_PREFIX + resKey, "");
        }

        /// <summary>
        /// Returns the default value of a built-in constant.
        /// </summary>
        /// <param name="key">Name of Variable ({Const.0}, {Const.1}, ...)</param>
        /// <returns>Custom value</returns>
        private string GetConstValue(string key)
        {
            // Constant names are matched without regard to case.
            switch (key.ToUpper())
            {
                case "CONST.0":
                    return _currentDateTime;
                case "CONST.1":
                    return _unixTimeMs;
                case "CONST.2":
                    return _osVersion;
                case "CONST.3":
                    return _hardwareManufacturer;
                default:
                    return string.Empty;
            }
        }

        private string StripPrefix(string resKey)
        {
            if (!resKey.StartsWith(ZenveNo.Installation.Configuration.ConfigConsts.VARIABLE_PREFIX))
            {
                return resKey;
            }
            return
                resKey.Substring((ZenveNo.Installation.Configuration.ConfigConsts.VARIABLE_PREFIX).Length);
        }

        /// <summary>
        /// The constants are captured once, when the store is built, and do not change while it
        /// exists.
        /// </summary>
        public ConfigValueStore()
        {
            _variables = new Dictionary<string, string>();
            //Default consts
            _currentDateTime = DateTime.Now.ToString("d.MM.yyyy H:mm:ss",
                                                           System.Globalization.CultureInfo.InvariantCulture);
            // Milliseconds since the Unix epoch.
            _unixTimeMs = ZenveNo.Infrastructure.DateTimeUtils.UnixTimeMSNow.ToString();
            _osVersion = ZenveNo.Infrastructure.HardwareUtils.Instance.ShortOsVer();
            _hardwareManufacturer = ZenveNo.Infrastructure.OSUtils.GetManufacturer();
        }
    }
}
