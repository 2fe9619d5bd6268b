using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;


using ZenveNo.Infrastructure;
using ZenveNo.Professional;
using ZenveNo.Professional.RemoteConfig;
using DotWrapper.Utils;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.WinForm;
using ZenveNo.Installation.Events;
using AnalyticsReporting;
using BackgroundWork;
using InstallState;
using ResourceStrings;
using SetupFormBinding;

namespace InstallerApp
{
    /// <summary>
    /// Entry point of the installer: wires error handling, picks the bundled languages, opens the
    /// setup window and runs the remote-config load on a background thread once Init is called.
    /// </summary>
    static class Bootstrapper
    {
        #region Private Members

        private static Assembly _assembly;

        private static FormPageBinder _formPageBinder;

        /// <summary>
        /// Set in Main from the settings before the window runs. LoadInstallOptions and
        /// ShowNextPage both read it, so it must be fixed before Init starts the worker.
        /// </summary>
        private static bool _needDownload = false;

        /// <summary>
        /// Built once with the type. It runs LoadInstallOptions on its own thread, then
        /// ShowNextPage on that same thread, not the UI thread.
        /// </summary>
        private static readonly AsyncRunner<InstallOptions> RemoteConfigPageThread = new AsyncRunner<InstallOptions>(LoadInstallOptions, ShowNextPage);

        #endregion

        /// <summary>
        /// Set in Main before Application.Run and read by other code as the shared setup window.
        /// </summary>
        public static FrmParent MainForm = null;

        /// <summary>
        /// Filled in Main with only the SupportedLanguages entries that have embedded text in this
        /// assembly. The order of SupportedLanguages is kept.
        /// </summary>
        public static List<LanguageViewModel> AvailableLocales = new List<LanguageViewModel>();

        /// <summary>
        /// Every language the installer knows. Value is the folder prefix checked for embedded
        /// resources, and Text is the label shown for it.
        /// </summary>
        public static List<LanguageViewModel> SupportedLanguages = new List<LanguageViewModel>()
        {
            new LanguageViewModel() { Text = StringDecoder.Decode(-1247011029 ^ -1247014645), Value = StringDecoder.Decode(-283301393 ^ -283301981) },
            new LanguageViewModel() { Text = StringDecoder.Decode(1282103153 ^ 153924117 ^ 1162341168), Value = StringDecoder.Decode(733854241 ^ 733852739) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-1577177024 ^ -1577173462), Value = StringDecoder.Decode(1554344705 >> 1 ^ 777174008) },
            new LanguageViewModel() { Text = StringDecoder.Decode(1120326514 ^ 1120329202), Value = StringDecoder.Decode(~-1197220890 ^ 1197222541) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-691018418 ^ -691016750), Value = StringDecoder.Decode(~-1106485255 ^ 1106489014) },
            new LanguageViewModel() { Text = StringDecoder.Decode(unchecked(-669183130 - -990782648) ^ 321599142), Value = StringDecoder.Decode(-1247011029 ^ -1247014151) },
            new LanguageViewModel() { Text = StringDecoder.Decode(~1945906579 ^ -1945903962), Value = StringDecoder.Decode(2125884941 ^ 2125881553) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-263145297 << 3 ^ -2105160804), Value = StringDecoder.Decode(unchecked(-(-1183948931)) ^ 1183952771) },
            new LanguageViewModel() { Text = StringDecoder.Decode(~1073167743 ^ -1073164920), Value = StringDecoder.Decode(719046566 ^ 719046842) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-104496519 ^ -104493731), Value = StringDecoder.Decode(unchecked(-1193813885 - 564776793) ^ -1758591464) },
            new LanguageViewModel() { Text = StringDecoder.Decode(~-1173367094 ^ 1173366287), Value = StringDecoder.Decode(689971420 ^ 689975178) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-568974509 ^ -568972275), Value = StringDecoder.Decode(unchecked(-(898381206)) ^ -898382360) },
            new LanguageViewModel() { Text = StringDecoder.Decode(956196445 ^ 956197335), Value = StringDecoder.Decode(962816301 >> 5 ^ 30086359) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-358495069 ^ 161430364 ^ -482412455), Value = StringDecoder.Decode(-104496519 ^ -104493623) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-669436869 ^ -669435005), Value = StringDecoder.Decode(-249847187 ^ -249844305) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-691018418 ^ -691017084), Value = StringDecoder.Decode(unchecked(-(1786621256)) ^ -1786618544) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-2040878448 ^ 862610277 ^ -1255094779), Value = StringDecoder.Decode(1240139412 ^ 1240143516) },
            new LanguageViewModel() { Text = StringDecoder.Decode(unchecked(-(-307910934)) ^ 307906822), Value = StringDecoder.Decode(2137124555 ^ 2137128661) },
            new LanguageViewModel() { Text = StringDecoder.Decode(-358495069 ^ 161430364 ^ -482416679), Value = StringDecoder.Decode(-1225351190 ^ -1225355310) },
            new LanguageViewModel() { Text = StringDecoder.Decode(~-1106485255 ^ 1106489414), Value = StringDecoder.Decode(-249847187 ^ -249843137) },
            new LanguageViewModel() { Text = StringDecoder.Decode(1974467335 ^ 1974463325), Value = StringDecoder.Decode(721099902 ^ 721095694) },
            new LanguageViewModel() { Text = StringDecoder.Decode(991534297 ^ 991530145), Value = StringDecoder.Decode(unchecked(-235450924 - 902268371) ^ -1137715063) },
            new LanguageViewModel() { Text = StringDecoder.Decode(962816301 >> 5 ^ 30084057), Value = StringDecoder.Decode(1908287853 << 6 ^ 1871334370) },
            new LanguageViewModel() { Text = StringDecoder.Decode(233335770 ^ 233339760), Value = StringDecoder.Decode(-669436869 ^ -669440889) },
            new LanguageViewModel() { Text = StringDecoder.Decode(1120326514 ^ 1120322486), Value = StringDecoder.Decode(unchecked(-(2141487856)) ^ -2141491770) },
            new LanguageViewModel() { Text = StringDecoder.Decode(unchecked(-(134726403)) ^ -134730717), Value = StringDecoder.Decode(-956873873 ^ -956869755) },
            new LanguageViewModel() { Text = StringDecoder.Decode(1120326514 ^ 1120322432), Value = StringDecoder.Decode(499276914 ^ -399199299 ^ -168362187) },
            new LanguageViewModel() { Text = StringDecoder.Decode(719046566 ^ 719050404), Value = StringDecoder.Decode(-965976867 ^ -965980735) },
            new LanguageViewModel() { Text = StringDecoder.Decode(~155559253 ^ -155563122), Value = StringDecoder.Decode(1287476844 << 1 ^ -1720009244) },
            new LanguageViewModel() { Text = StringDecoder.Decode(unchecked(-1274197571 + -2134801236) ^ 885972781), Value = StringDecoder.Decode(1404175311 << 1 ^ -1486612782) }
        };
      
        [STAThread]
        private static void Main(string[] args)
        {
            // Handlers go on before SetUnhandledExceptionMode and before any form is created, so
            // faults raised during set-up also reach the manager.
            Application.ThreadException += ZenveNoManager.GetManager().ThreadExceptionEventHandler;

            // Sends UI-thread exceptions to ThreadException instead of the default dialog. This
            // must run before the first window exists, or WinForms throws.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Covers exceptions from non-UI threads, such as the background config load, which
            // ThreadException never sees.
            AppDomain.CurrentDomain.UnhandledException += ZenveNoManager.GetManager().UnhandledExceptionHandler;
            Application.EnableVisualStyles();
            // Must run before any control is created, or WinForms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(true);
            foreach (LanguageViewModel item in SupportedLanguages)
            {
                // A language counts as available only if its text file is embedded under its Value
                // folder. If none are found, AvailableLocales stays empty.
                if (ResourcesUtils.EmbeddedResourceExists(Assembly.GetExecutingAssembly(), item.Value + "\\LanArSetText.txt"))
                {
                    AvailableLocales.Add(item);
                }
            }
            _assembly = Assembly.GetExecutingAssembly();
            _formPageBinder = FormPageBinder.GetInstance();


            // Reads the command line and this assembly before the config lookups below, which
            // depend on what it loads.
            ZenveNoManager.GetManager().InitInstaller(args, _assembly);

            MainForm = new FrmParent();
            // The window must be bound to the page binder before a locale is set or any page is
            // loaded into it.
            FormPageManager.GetManager().Bind(MainForm, _formPageBinder);
            EventManager.GetManager().AddEvent(Constants.EventId.InstallerProcessFinished,
                new InstallerEventHandler(FormPageBinder.OnApplicationIdle));

            // An empty or missing locale setting falls back to en-US.
            string language = ConfigParser.GetConfig().GetStringValue(Constants.Settings.Locale, "") != "" ? ConfigParser.GetConfig().GetStringValue(Constants.Settings.Locale, "") : Constants.Languages.enUS;

            FormPageManager.GetManager().SetUserSelectedLocale(language);

            // The dynamic config is fetched only when the setting exactly equals the expected key.
            // Any other value, including empty, skips it.
            _needDownload = ConfigParser.GetConfig().GetStringValue(Constants.Settings.LoadDynamicConfigKey, "") == Constants.DynamicConfigKey.DynamicConfigKeyExpected;
           
            // Blocks until the main window closes.
            Application.Run(MainForm);

           
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            Exception exception = (Exception)unhandledExceptionEventArgs.ExceptionObject;
        }
       
        /// <summary>
        /// Runs on the worker thread. Both flags start false, so a skipped or failed load reads as
        /// false. The remote config is always attempted, whether or not the dynamic load ran.
        /// </summary>
        public static InstallOptions LoadInstallOptions()
        {
            var result = new InstallOptions();
            result.RemoteConfig = false;
            result.DynamicConfig = false;

            if (_needDownload)
            {
                result.DynamicConfig = RemoteConfigManager.GetManager().LoadDynamicConfig();
            }

            result.RemoteConfig = RemoteConfigManager.GetManager().LoadRemoteConfig();

            // Reports the download-URL step, then the installer-URL step. Each one is sent only if
            // its setting is non-empty.
            AnalyticsReporter.ReportStep(1);
            AnalyticsReporter.ReportStep(4);

            return result; 
        }

        public static void ShowNextPage(InstallOptions installOptions)
        {
            // The error page is shown only when a dynamic config was required and failed to load.
            // A failed remote config alone still goes on to the next page.
            if (_needDownload && !installOptions.DynamicConfig)
            {
                FormPageManager.GetManager().LoadFormName("ErrorWizard");
            }
            else
            {
                FormPageManager.GetManager().LoadNextForm();
            }
        }

        /// <summary>
        /// The worker is STA, which COM and WinForms objects need. It is a background thread, so it
        /// cannot keep the process alive after the window closes.
        /// </summary>
        public static void Init()
        {
            RemoteConfigPageThread.UseStaThread();
            RemoteConfigPageThread.IsBackground = true;
            RemoteConfigPageThread.Start();
        }
    }
}
