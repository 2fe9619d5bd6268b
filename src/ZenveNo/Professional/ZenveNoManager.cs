using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ZenveNo.Infrastructure;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Packages;
using ZenveNo.Professional.Analytics;

namespace ZenveNo.Professional
{
    /// <summary>
    /// Runs the installer: reads the command line and the settings, owns the run's package manager,
    /// starts the installation and ends the program.
    /// </summary>
    public class ZenveNoManager
    {
        private static ZenveNoManager manager;

        private bool _finalized;

        public static ZenveNoManager GetManager()
        {
            if (manager == null)
            {
                manager = new ZenveNoManager();
            }
            return manager;
        }

        public PackageManager PackageManager { get; private set; }

        /// <summary>
        /// False when a mandatory setting is missing.
        /// </summary>
        public bool ConfigValid { get; private set; }

        public void InitInstaller(string[] args, Assembly assembly)
        {
            ResourcesUtils.libraryAssembly = assembly;
            CmdReader.GetReader(args);
            ConfigValid = new ConfigValidator().Validate();
            PackageManager = new PackageManager();
        }

        public void ThreadExceptionEventHandler(object sender, ThreadExceptionEventArgs e)
        {
            ReportError(e.Exception);
            FinalizeInstaller(false);
        }

        public void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            ReportError(e.ExceptionObject as Exception);
            FinalizeInstaller(false);
        }

        private static void ReportError(Exception exception)
        {
            var param = new Dictionary<string, string>();
            AnalyticsManager.AddParam(param, AnalyticsManager.Parameter.Event, AnalyticsManager.Parameter.Error);
            AnalyticsManager.AddParam(param, AnalyticsManager.Parameter.ErrorMessage, exception == null ? "" : exception.ToString());
            AnalyticsManager.GetManager().Report(param);
        }

        /// <summary>
        /// Installs the accepted packages off the UI thread.
        /// </summary>
        public void Activate()
        {
            var thread = new Thread(() => PackageManager.PrepareInstallation());
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Quits the packages, cleans the work folder, lets the pending reports go out and ends
        /// the program; only the first call does this.
        /// </summary>
        public void FinalizeInstaller(bool doCleanup)
        {
            if (_finalized)
            {
                return;
            }
            _finalized = true;
            if (PackageManager != null)
            {
                PackageManager.Quit(doCleanup);
            }
            AnalyticsManager.GetManager().FinalizeReports();
            Application.Exit();
        }
    }
}
