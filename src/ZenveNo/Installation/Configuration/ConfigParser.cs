/*
 * One lazily created instance per process holds a single XML document that every read and write
 * locks on. Raw reads go through GetConfigValue, and the typed getters layer variable substitution
 * and parsing on top of it. Product nodes are turned into new ProductSettings objects on each
 * request, so those objects are snapshots, not live views of the document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using ConfigOverrides;
using ZenveNo.Infrastructure;
using ZenveNo.UILayouts.ControlLayout;

namespace ZenveNo.Installation.Configuration
{
    /// <summary>
    /// The installer's settings: the embedded Settings.xml, with remote XML merged into it later and
    /// command-line key=value arguments overriding settings of the same name.
    /// </summary>
    public class ConfigParser
    {
        public const string SettingsResource = "Settings.xml";

        private static ConfigParser _config;

        private static readonly object _lock = new object();

        private readonly XmlDocument _document;

        private ConfigValueStore _valueStore;

        private readonly string _workDir;

        public static ConfigParser GetConfig()
        {
            lock (_lock)
            {
                if (_config == null)
                {
                    _config = new ConfigParser();
                }
                return _config;
            }
        }

        /// <summary>
        /// Forgets the loaded settings, so the next GetConfig loads them again.
        /// </summary>
        public static void Reset()
        {
            lock (_lock)
            {
                // Changes made through SetConfigValue, MergeXml or SetProductSettingsXml live only
                // in the dropped instance, so the next one starts again from the embedded resource
                // and, without a WorkDir setting, gets a new temporary folder name.
                _config = null;
            }
        }

        private ConfigParser()
        {
            _document = new XmlDocument();
            var assembly = ResourcesUtils.libraryAssembly ?? typeof(ConfigParser).Assembly;
            using (var stream = assembly.GetManifestResourceStream(SettingsResource))
            {
                // The document must be loaded before WorkDir is read, because GetConfigValue
                // searches it when no command-line WorkDir is given.
                _document.Load(stream);
            }
            _workDir = GetConfigValue("WorkDir", "");
            if (string.IsNullOrEmpty(_workDir))
            {
                // The fallback is a fresh name under the temp path, Installer- followed by the
                // GUID's 32 hex digits in N format; the folder itself is not created here.
                _workDir = Path.Combine(Path.GetTempPath(), "Installer-" + Guid.NewGuid().ToString("N"));
            }
        }

        /// <summary>
        /// Folder for downloads; the same string instance on every call.
        /// </summary>
        public string WorkDir
        {
            get { return _workDir; }
        }

        /// <summary>
        /// The raw value of a setting; a command-line argument of the same name wins.
        /// </summary>
        public string GetConfigValue(string name, string defaultValue)
        {
            string value;
            // A command-line parameter wins even when its value is empty, so a parameter set to ""
            // hides both the document's setting and defaultValue.
            if (CmdReader.CmdParams != null && CmdReader.CmdParams.TryGetValue(name, out value))
            {
                return value;
            }
            lock (_document)
            {
                var node = FindSetting(name);
                // A Setting element without a Value attribute yields the empty string, not
                // defaultValue, because GetAttribute returns empty for a missing attribute.
                return node == null ? defaultValue : node.GetAttribute("Value");
            }
        }

        /// <summary>
        /// The value of a setting with its {NAME} variables resolved. A variable that resolves to
        /// nothing is left as it is.
        /// </summary>
        public string GetStringValue(string name, string defaultValue)
        {
            return ResolveVariables(GetConfigValue(name, defaultValue));
        }

        public int GetIntValue(string name, int defaultValue)
        {
            int value;
            // A missing, empty or non-numeric value falls back to defaultValue; for example, "42"
            // gives 42, while "4x" gives the default.
            return int.TryParse(GetStringValue(name, ""), out value) ? value : defaultValue;
        }

        /// <summary>
        /// An HTML colour (#RRGGBB) or a colour name; Color.Empty when the setting is missing.
        /// </summary>
        public Color GetColorValue(string name)
        {
            string value = GetStringValue(name, "");
            return string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value);
        }

        public void SetConfigValue(string name, string value)
        {
            lock (_document)
            {
                var node = FindSetting(name);
                if (node == null)
                {
                    node = _document.CreateElement("Setting");
                    node.SetAttribute("Name", name);
                    // A new setting goes at the end of the Settings section, which Section creates
                    // if the document lacks it.
                    Section("Settings").AppendChild(node);
                }
                // Only the document is written, so a command-line parameter of the same name still
                // wins when the value is read back.
                node.SetAttribute("Value", value);
            }
        }

        /// <summary>
        /// Merges a Config document into the settings: its settings by name, its products by name
        /// (a product of the same name is replaced). False when the XML does not parse.
        /// </summary>
        public bool MergeXml(string xml)
        {
            var remote = new XmlDocument();
            try
            {
                remote.LoadXml(xml);
            }
            catch (XmlException)
            {
                // Parsing happens before anything is merged, so a failure leaves the settings as
                // they were.
                return false;
            }
            lock (_document)
            {
                foreach (XmlElement setting in remote.SelectNodes("/Config/Settings/Setting"))
                {
                    // SetConfigValue takes the same lock again; Monitor locks are re-entrant on
                    // one thread, so this call does not block.
                    SetConfigValue(setting.GetAttribute("Name"), setting.GetAttribute("Value"));
                }
                foreach (XmlElement product in remote.SelectNodes("/Config/Products/Product"))
                {
                    var old = FindProduct(product.GetAttribute("Name"));
                    // ImportNode copies the remote element and its whole subtree into this
                    // document, which it must be before insertion; the replacement drops any
                    // attribute or child of the old product that the remote one lacks.
                    var imported = _document.ImportNode(product, true);
                    if (old != null)
                    {
                        old.ParentNode.ReplaceChild(imported, old);
                    }
                    else
                    {
                        Section("Products").AppendChild(imported);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The pages of the wizard in the order they are shown.
        /// </summary>
        public List<string> GetPages()
        {
            lock (_document)
            {
                return _document.SelectNodes("/Config/Pages/Page").Cast<XmlElement>()
                    .Select(p => p.GetAttribute("Name")).ToList();
            }
        }

        /// <summary>
        /// Other names of pages, each mapped to the page it stands for.
        /// </summary>
        public Dictionary<string, string> GetPageAliases()
        {
            lock (_document)
            {
                // Two Alias elements with the same Name make ToDictionary throw ArgumentException.
                return _document.SelectNodes("/Config/Pages/Alias").Cast<XmlElement>()
                    .ToDictionary(a => a.GetAttribute("Name"), a => a.GetAttribute("Page"));
            }
        }

        public List<ProductSettings> GetProductsSettings()
        {
            lock (_document)
            {
                // Every call builds new objects from the XML, so an edit to a returned
                // ProductSettings is not seen by later calls; values meant to persist go through
                // SetProductSettingsXml.
                return _document.SelectNodes("/Config/Products/Product").Cast<XmlElement>()
                    .Select(ReadProduct).ToList();
            }
        }

        /// <summary>
        /// Writes an attribute on the product's node.
        /// </summary>
        public void SetProductSettingsXml(ProductSettings product, string name, string value)
        {
            lock (_document)
            {
                // The first node with the product's name is changed; an unknown product is ignored
                // without error.
                var node = FindProduct(product.Name);
                if (node != null)
                {
                    node.SetAttribute(name, value ?? "");
                }
            }
        }

        private static ProductSettings ReadProduct(XmlElement node)
        {
            var settings = new ProductSettings
            {
                Name = node.GetAttribute("Name"),
                Title = node.GetAttribute("Title"),
                IsOptional = ReadBool(node, "IsOptional"),
                Exclusive = ReadBool(node, "Exclusive"),
                Class = node.GetAttribute("Class"),
                Url = node.GetAttribute("Url"),
                Extract = ReadBool(node, "Extract"),
                RunPath = node.GetAttribute("RunPath"),
                RunParams = node.GetAttribute("RunParams")
            };
            // A missing or non-numeric ExitCode leaves the field at 0, because TryParse writes 0
            // on failure.
            int.TryParse(node.GetAttribute("ExitCode"), out settings.ExitCode);
            if (node.HasAttribute("Classes"))
            {
                // Entries are trimmed, so "notes, photos" gives notes and photos; without the
                // attribute, Classes keeps whatever ProductSettings gave it.
                settings.Classes = node.GetAttribute("Classes").Split(',').Select(c => c.Trim()).ToList();
            }

            var preInstall = node["PreInstall"];
            if (preInstall != null)
            {
                // Both requirement collections are replaced only when a PreInstall element exists.
                // A repeated Type appears twice in RequirementList, while RequirementsList keeps
                // its last Value: FreeDiskMB 10 then 20 gives two list entries and a map value of
                // 20.
                settings.PreInstall.RequirementList = new List<string>();
                settings.PreInstall.RequirementsList = new Dictionary<string, string>();
                foreach (XmlElement requirement in preInstall.SelectNodes("Requirement"))
                {
                    settings.PreInstall.RequirementList.Add(requirement.GetAttribute("Type"));
                    settings.PreInstall.RequirementsList[requirement.GetAttribute("Type")] = requirement.GetAttribute("Value");
                }
            }
            // These come from attributes on the Product element itself, so writing them with
            // SetProductSettingsXml under the same names makes them visible to the next
            // GetProductsSettings.
            settings.PreInstall.UnfulfilledRequirementType = node.GetAttribute("UnfulfilledRequirementType");
            settings.PreInstall.UnfulfilledRequirementDelta = node.GetAttribute("UnfulfilledRequirementDelta");

            var controls = new Dictionary<string, ControlSettings>();
            foreach (XmlElement control in node.SelectNodes("Controls/Control"))
            {
                // Each Control is keyed by its Key attribute and carries all its attributes, Key
                // included, as a name-to-value map; a later Control with the same Key replaces the
                // earlier one.
                controls[control.GetAttribute("Key")] = new ControlSettings(
                    control.Attributes.Cast<XmlAttribute>().ToDictionary(a => a.Name, a => a.Value));
            }
            settings.ControlsLayouts = new ControlsLayout(controls);
            return settings;
        }

        private static bool ReadBool(XmlElement node, string name)
        {
            bool value;
            // Only text that bool.TryParse accepts as true counts, such as "true" or "True"; a
            // missing attribute or "1" gives false.
            return bool.TryParse(node.GetAttribute(name), out value) && value;
        }

        private string ResolveVariables(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOf('{') < 0)
            {
                return value;
            }
            if (_valueStore == null)
            {
                _valueStore = new ConfigValueStore();
            }
            // Each innermost {NAME} is looked up in the store. For example, "{A}-{B}" with A
            // resolving to 1 and B to nothing gives "1-{B}". "{}" is left alone because the name
            // needs at least one character.
            return Regex.Replace(value, @"\{([^{}]+)\}", m =>
            {
                string resolved = _valueStore[m.Groups[1].Value];
                return string.IsNullOrEmpty(resolved) ? m.Value : resolved;
            });
        }

        private XmlElement FindSetting(string name)
        {
            return _document.SelectNodes("/Config/Settings/Setting").Cast<XmlElement>()
                .FirstOrDefault(s => s.GetAttribute("Name") == name);
        }

        private XmlElement FindProduct(string name)
        {
            return _document.SelectNodes("/Config/Products/Product").Cast<XmlElement>()
                .FirstOrDefault(p => p.GetAttribute("Name") == name);
        }

        private XmlElement Section(string name)
        {
            // The indexer returns the root's first child element with this name, so an existing
            // section is reused and a missing one is appended to the root.
            var section = _document.DocumentElement[name];
            if (section == null)
            {
                section = _document.CreateElement(name);
                _document.DocumentElement.AppendChild(section);
            }
            return section;
        }
    }
}
