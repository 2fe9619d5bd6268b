/*
 * Exercises the installer's settings store through ConfigParser.GetConfig. It reads values from
 * the settings file with fallbacks and overrides them from command-line parameters. It resolves
 * {Const.1} and {Var.*} placeholders, reads colours, integers and per-product settings, validates
 * mandatory settings and merges extra XML. Each test starts with Fx.NewRun. Values written with
 * SetConfigValue or CmdReader.CmdParams are read back through the same getters.
 */
using System.Drawing;
using System.Linq;
using Xunit;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;

namespace Installer.Tests
{
    /// <summary>Settings: the file, the command line, variables, colours, products, validation.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Fetched on every access rather than cached, so after ConfigParser.Reset the tests read
        /// whatever instance GetConfig returns at that moment.
        /// </summary>
        private static ConfigParser Config => ConfigParser.GetConfig();

        [Fact]
        public void Value_FromFileUnlessCommandLineOverridesIt()
        {
            Fx.NewRun();
            Assert.Equal("Lumora Browser", Config.GetStringValue(ConfigConsts.PRODUCT_TITLE, ""));
            Assert.Equal("fallback", Config.GetStringValue("NoSuchSetting", "fallback"));

            // Both '/' and '-' prefixes are accepted. The value is split at the first '=' only, so
            // "Other=Title" stays intact, and a bare flag maps to an empty string.
            var args = ResourcesUtils.GetCmdAsDictionary(new[] { "/ProductTitle=Other=Title", "-RollbackAfterFail" });
            Assert.Equal("", args["RollbackAfterFail"]);
            // A command-line parameter takes precedence over the file's "Lumora Browser" for the
            // same setting name.
            CmdReader.CmdParams["ProductTitle"] = args["ProductTitle"];
            Assert.Equal("Other=Title", Config.GetStringValue(ConfigConsts.PRODUCT_TITLE, ""));
        }

        [Fact]
        public void Variables_ResolveTimestampAndStoredValue()
        {
            long before = DateTimeUtils.UnixTimeMSNow;
            Fx.NewRun();
            // {Const.1} expands to the current Unix time in milliseconds, so the number after "t="
            // must fall between the clock readings taken before and after.
            Config.SetConfigValue("Stamp", "t={Const.1}");
            long stamp = long.Parse(Config.GetStringValue("Stamp", "").Substring(2));
            Assert.InRange(stamp, before, DateTimeUtils.UnixTimeMSNow);

            Config.SetConfigValue(ConfigConsts.VARIABLE_PREFIX + "Brand", "Lumora");
            // {Var.Brand} reads the setting stored under VARIABLE_PREFIX plus "Brand". An
            // unrecognised placeholder such as {Unknown} is left exactly as written.
            Config.SetConfigValue("Folder", "{Var.Brand}\\{Unknown}");
            Assert.Equal("Lumora\\{Unknown}", Config.GetStringValue("Folder", ""));
        }

        [Fact]
        public void ColorsIntsAndProducts_Read()
        {
            Fx.NewRun();
            ConfigParser.Reset();
            Assert.Equal(Color.FromArgb(0x00, 0xB6, 0xFF).ToArgb(), Config.GetColorValue("764").ToArgb());
            Assert.Equal(Color.Empty, Config.GetColorValue("NoSuchColor"));
            Config.SetConfigValue("Count", "42");
            Assert.Equal(42, Config.GetIntValue("Count", 0));
            // A value that does not parse as an integer, here the product title, yields the
            // supplied default 7 instead of throwing.
            Assert.Equal(7, Config.GetIntValue(ConfigConsts.PRODUCT_TITLE, 7));

            var products = ConfigParser.GetConfig().GetProductsSettings();
            Assert.Equal(new[] { "Lumora", "QuickNotes", "PhotoTouch" }, products.Select(p => p.Name));
            Assert.Equal("10", products[0].PreInstall.RequirementsList["FreeDiskMB"]);
            // The second product has no requirements list at all, so this is null rather than an
            // empty collection.
            Assert.Null(products[1].PreInstall.RequirementList);
            Assert.True(products[1].IsOptional);
            Assert.Equal("false", products[1].ControlsLayouts.Controls["CheckBox"].Checked());
        }

        [Fact]
        public void Validator_FailsWhenMandatorySettingIsEmpty()
        {
            Fx.NewRun();
            Assert.True(new ConfigValidator().Validate());
            // An empty command-line value still overrides the file, and that alone is enough to
            // make the mandatory title fail validation.
            CmdReader.CmdParams[ConfigConsts.PRODUCT_TITLE] = "";
            Assert.False(new ConfigValidator().Validate());
        }

        [Fact]
        public void MergeXml_RejectsBadXmlAndMergesSettings()
        {
            Fx.NewRun();
            // Unclosed XML is reported by returning false, and the existing settings stay usable
            // for the next merge.
            Assert.False(Config.MergeXml("<Config><Settings>"));
            Assert.True(Config.MergeXml("<Config><Settings><Setting Name='ProductVersion' Value='12.0'/></Settings></Config>"));
            Assert.Equal("12.0", Config.GetStringValue(ConfigConsts.PRODUCT_VERSION, ""));
        }
    }
}
