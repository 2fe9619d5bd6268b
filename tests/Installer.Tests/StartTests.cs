/*
 * Drives the installer as a user would. One test launches the built program as a separate mono
 * process pointed at the test server and inspects the requests it sends. The other builds the main
 * form in-process and steps through the page flow by hand. Results are checked through what the
 * server received or which page is currently shown. Both clean up in finally blocks, so a failed
 * assertion leaves no running process or open form behind.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using InstallerApp;
using InstallState;
using SetupFormBinding;
using Xunit;
using ZenveNo;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.WinForm;

namespace Installer.Tests
{
    /// <summary>Start and background config load, as a user starts the program.</summary>
    public class StartTests
    {
        [Fact]
        public void Program_FetchesRemoteConfigAndReportsSteps1And4()
        {
            var start = new ProcessStartInfo("mono", $"\"{Fx.App.Location}\" AnalyticsURL={Fx.Url}child RemoteConfigURL={Fx.Url}remote.xml?from=child DefaultInstallationDir={Fx.InstallDir}")
            {
                UseShellExecute = false
            };
            // MONO_IOMAP=all lets mono resolve Windows-style paths case-insensitively and with
            // either slash.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var program = Process.Start(start))
            {
                try
                {
                    // Waits up to 30000 ms for at least two reports at /child. The kill sits in
                    // finally, so the child never outlives the test even when the wait times out.
                    Assert.True(Fx.WaitFor(() => Fx.Posts("", "/child").Count >= 2, 30000));
                }
                finally
                {
                    program.Kill();
                    program.WaitForExit();
                }
            }
            Assert.Contains(Fx.Log, r => r.Method == "GET" && r.Path == "/remote.xml" && r.Query == "?from=child");
            // Sorting by message_counter makes the checks independent of the order in which the
            // posts reached the server.
            var reports = Fx.Posts("", "/child").Select(r => Fx.Json(r.Body)).OrderBy(j => int.Parse(j["message_counter"])).ToList();
            Assert.Equal(new[] { "remote_config_download_url", "exe_installer_url" }, reports.Select(j => j["category"]));
            Assert.Equal(new[] { "1", "2" }, reports.Select(j => j["message_counter"]));
            Assert.All(Fx.Posts("", "/child"), r => Assert.False(string.IsNullOrEmpty(r.SecKey)));
        }

        [Fact]
        public void PageFlow_FirstPageThenNextInListOrElseConfigurationError()
        {
            Fx.NewRun();
            var parent = new FrmParent();
            Bootstrapper.MainForm = parent;
            FormPageManager.GetManager().Bind(parent, FormPageBinder.GetInstance());
            parent.Show();
            try
            {
                // Shown: the first page, and Init's background load then shows the next one.
                Assert.True(Fx.WaitFor(() => Fx.Page is FrmWelcomePage));
                Assert.Equal("yes", ConfigParser.GetConfig().GetConfigValue("RemoteLoaded", ""));

                var needDownload = typeof(Bootstrapper).GetField("_needDownload", BindingFlags.NonPublic | BindingFlags.Static);
                // Sets the private static flag through reflection so LoadInstallOptions takes its
                // dynamic-config path. The flag is set back to false before the form is disposed.
                needDownload.SetValue(null, true);
                var options = Bootstrapper.LoadInstallOptions();
                Assert.True(options.DynamicConfig);
                Assert.Equal("true", ConfigParser.GetConfig().GetConfigValue("DynamicConfigLoaded", ""));
                Bootstrapper.ShowNextPage(options);
                Assert.IsType<FrmOptionalPage>(Fx.Page);

                // Options with nothing set give no next page to show, so the flow falls back to
                // the configuration error page.
                Bootstrapper.ShowNextPage(new InstallOptions());
                Assert.IsType<FrmConfigurationErrorPage>(Fx.Page);
                needDownload.SetValue(null, false);
            }
            finally
            {
                parent.Dispose();
                Fx.Bind();
            }
        }
    }
}
