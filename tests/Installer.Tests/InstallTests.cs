/*
 * Drives package installation both through the wizard and through the package list directly. It
 * covers which offered products get installed, how declined and discarded products are recorded,
 * downloading and running a package, retrying after a failed download, the rules that deny a
 * second product, and how progress and errors reach the progress bar. Progress tests hook the
 * static ProgressBarUpdater.OnProgressUpdate event and always unhook it, so later tests are not
 * fed by an old handler.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZenveNo;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Events;
using ZenveNo.Installation.Packages;
using ZenveNo.Installation.WinForm;
using ZenveNo.UILayouts.UIComponents;
using State = ZenveNo.Installation.Packages.InstallationPackage.State;

namespace Installer.Tests
{
    /// <summary>Offers, progress and the package rules.</summary>
    public class InstallTests
    {
        /// <summary>
        /// Reads fresh settings from the configuration on each call, in the configuration's order,
        /// not the order of names.
        /// </summary>
        private static List<ProductSettings> Products(params string[] names) =>
            ConfigParser.GetConfig().GetProductsSettings().Where(p => names.Contains(p.Name)).ToList();

        [Fact]
        public void Offers_OnlyAcceptedOptionalProductIsInstalled()
        {
            var packages = Fx.NewRun();
            FormPageManager.GetManager().LoadFormName("vy7Z58sN");
            var page = Fx.Page;
            // Only the optional product behind this checkbox is accepted; the other optional
            // product must end Skipped, and its package is never requested.
            Fx.Find<System.Windows.Forms.CheckBox>(page, "5668").Checked = true;
            Fx.Find<ButtonEx>(page, "Continuar").PerformClick();
            Fx.Find<ButtonEx>(page, "Continuar").PerformClick();

            Assert.True(Fx.WaitFor(() => packages.Activated));
            Assert.IsType<FrmProgressPage>(Fx.Page);
            Assert.Equal(State.Skipped, packages.GetPackageByName("PhotoTouch").InstallationState);
            Assert.True(Fx.WaitFor(() => Fx.Log.Any(r => r.Path == "/pkg/QuickNotes.zip") && Fx.Log.Any(r => r.Path == "/pkg/Lumora.zip")));
            Assert.DoesNotContain(Fx.Log, r => r.Path == "/pkg/PhotoTouch.zip");
        }

        [Theory]
        [InlineData("true", "denied")]
        [InlineData("false", "ignored")]
        public void DiscardPending_ReportsMainProductStatusFromCheckBoxDefault(string check, string status)
        {
            // The checkbox default alone decides the recorded status of the discarded offer: true
            // gives denied, false gives ignored, read back as the MainProdStatus setting.
            var packages = Fx.NewRun(Fx.Product("QuickNotes", true, "pkg/QuickNotes.zip", check));
            packages.CreatePackages(Products("Lumora", "QuickNotes"));
            packages.DiscardPendingPackages("");
            Assert.Equal(State.Discard, packages.GetPackageByName("QuickNotes").InstallationState);
            Assert.Equal(status, ConfigParser.GetConfig().GetConfigValue("MainProdStatus", ""));
        }

        [Fact]
        public void Progress_DownloadsUnpacksAndRunsPackage()
        {
            Fx.Routes["/pkg/Lumora.zip"] = r => (200, Fx.Zip("Lumora"));
            var mark = Path.Combine(Fx.InstallDir, "Lumora", "installed.txt");
            // Deleting the marker first means its existence afterwards proves this run installed
            // the package.
            File.Delete(mark);
            var packages = Fx.NewRun();
            ProgressEventArgs done = null;
            // An event is recorded only once the package reports completion; until then done keeps
            // its previous value, so it stays null while work is pending.
            ProgressUpdateHandler onUpdate = e => done = packages.GetPackageByName("Lumora").InstallationCompleted ? e : done;
            ProgressBarUpdater.OnProgressUpdate += onUpdate;
            try
            {
                packages.LoadPackages();
                packages.RegisterDeclined("QuickNotes");
                packages.RegisterDeclined("PhotoTouch");
                FormPageManager.GetManager().LoadFormName("vy7Z5Q/i");
                var bar = Fx.Find<ProgressBarEx>(Fx.Page, "BarraCargando");

                Assert.True(Fx.WaitFor(() => done != null, 30000));
                Assert.Equal(ProgressEventArgs.State.COMPLETED, done.state);
                Assert.True(File.Exists(mark));
                Assert.True(Fx.WaitFor(() => bar.Value == 100));
            }
            finally
            {
                ProgressBarUpdater.OnProgressUpdate -= onUpdate;
                Fx.Routes.TryRemove("/pkg/Lumora.zip", out _);
            }
        }

        [Fact]
        public void Progress_FailedDownloadShowsRetry_RetryGoesBackAndInstallsIt()
        {
            var mark = Path.Combine(Fx.InstallDir, "Lumora", "installed.txt");
            File.Delete(mark);
            // Nothing serves this URL at first, so the download fails and the progress page shows
            // the retry button with a message starting with the product name and a colon.
            var packages = Fx.NewRun(Fx.Product("Lumora", false, "pkg/Lumora-late.zip"));
            packages.LoadPackages();
            packages.RegisterDeclined("QuickNotes");
            packages.RegisterDeclined("PhotoTouch");
            FormPageManager.GetManager().LoadFormName("vy7Z5Q/i");
            var retry = Fx.Find<ButtonEx>(Fx.Page, "Cancela");

            Assert.True(Fx.WaitFor(() => retry.Visible));
            Assert.StartsWith("Lumora: ", Fx.Find<RichTextBoxEx>(Fx.Page, "Texto").Text);
            Fx.Routes["/pkg/Lumora-late.zip"] = r => (200, Fx.Zip("Lumora"));
            try
            {
                // Retry goes back to the welcome page; walking forward again starts a new install,
                // which now finds the package.
                retry.PerformClick();
                Assert.IsType<FrmWelcomePage>(Fx.Page);
                Fx.Find<ButtonEx>(Fx.Page, "2884").PerformClick();
                Fx.Find<ButtonEx>(Fx.Page, "Continuar").PerformClick();
                Assert.IsType<FrmProgressPage>(Fx.Page);
                Assert.True(Fx.WaitFor(() => Fx.Page is FrmFinishPage, 30000));
                Assert.True(File.Exists(mark));
            }
            finally
            {
                Fx.Routes.TryRemove("/pkg/Lumora-late.zip", out _);
            }
        }

        /// <summary>
        /// Cases: after an exclusive product any other is denied; an exclusive product after an
        /// optional one is denied with its own reason; a shared Class, or any shared entry in
        /// Classes such as photos, denies the second; an unmeetable disk requirement denies with
        /// the requirement's Type.
        /// </summary>
        [Theory]
        [InlineData("Exclusive='true'", "", "ExclusiveDenial")]
        [InlineData("IsOptional='true'", "Exclusive='true'", "Exclusive")]
        [InlineData("Class='notes'", "Class='notes'", "ExclusiveDenial")]
        [InlineData("Classes='notes,photos'", "Classes='photos'", "ExclusiveDenial")]
        [InlineData("", "><PreInstall><Requirement Type='FreeDiskMB' Value='999999999'/></PreInstall></Product", "FreeDiskMB")]
        public void CreatePackages_DeniesSecondProductAndWritesReasonBack(string first, string second, string reason)
        {
            // A second argument that starts with > closes the opening tag itself, giving <Product
            // Name='B' ><PreInstall><Requirement .../></PreInstall></Product>, so B gets a real
            // requirement instead of an empty PreInstall.
            var packages = Fx.NewRun($"<Product Name='A' {first}><PreInstall/></Product>",
                                     second.StartsWith(">") ? $"<Product Name='B' {second}>" : $"<Product Name='B' {second}><PreInstall/></Product>");
            packages.CreatePackages(Products("A", "B"));

            Assert.NotNull(packages.GetPackageByName("A"));
            Assert.Throws<KeyNotFoundException>(() => packages.GetPackageByName("B"));
            // The reason is read from freshly parsed settings, so it must have been written into
            // the configuration document, not only onto the object passed in.
            Assert.Equal(reason, Products("B")[0].PreInstall.UnfulfilledRequirementType);
        }

        [Fact]
        public void PackageProgress_SumsDownloadsOfAllPackages()
        {
            var packages = Fx.NewRun("<Product Name='A'/>", "<Product Name='B'/>");
            packages.CreatePackages(Products("A", "B"));
            var bar = new ProgressBarEx();
            ProgressBarUpdater.SetComponents(bar, new RichTextBoxEx(), new RichTextBoxEx(), new ButtonEx(), new ButtonEx());
            Thread.Sleep(150);
            // Progress is summed bytes over summed totals: (100 + 100) / (200 + 300) = 40%, not
            // the average of 50% and about 33%.
            foreach (var (name, received, total) in new[] { ("A", 100, 200), ("B", 100, 300) })
            {
                var package = packages.GetPackageByName(name);
                package.InstallationState = State.Download;
                package.Size.Delta = received;
                package.Size.Total = total;
                packages.OnPackageStateChanged(package);
            }
            Assert.Equal(40, bar.Value);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PackageError_ReachesTheBarOnlyForHiddenPackage_WhicheverReportsLast(bool withHidden)
        {
            // The shown package's 404 is delayed by 300 ms, so when both packages run it reports
            // after the hidden one.
            Fx.Routes["/pkg/slow-missing.zip"] = r => { Thread.Sleep(300); return (404, Fx.Bytes("none")); };
            var packages = Fx.NewRun(Fx.Product("Hidden", false, "pkg/missing.zip"), Fx.Product("Shown", true, "pkg/slow-missing.zip"));
            var names = withHidden ? new[] { "Hidden", "Shown" } : new[] { "Shown" };
            packages.CreatePackages(Products(names));
            var retry = new ButtonEx { Visible = false };
            var message = new RichTextBoxEx();
            ProgressBarUpdater.SetComponents(new ProgressBarEx(), new RichTextBoxEx(), message, retry, new ButtonEx());
            ProgressEventArgs done = null;
            ProgressUpdateHandler onUpdate = e => done = names.All(n => packages.GetPackageByName(n).InstallationCompleted) ? e : done;
            ProgressBarUpdater.OnProgressUpdate += onUpdate;
            try
            {
                foreach (var product in Products(names))
                {
                    packages.GetPackageByName(product.Name).SetDownloadInfo(product);
                    packages.GetPackageByName(product.Name).Activate();
                }
                Assert.True(Fx.WaitFor(() => done != null || retry.Visible));
                Assert.NotEmpty(packages.GetPackageByName("Shown").GetError());
                // Only a failed hidden package brings up the retry button and puts its error in
                // the message box; the shown package's own error never reaches them, even though
                // it reports later.
                Assert.Equal(withHidden, retry.Visible);
                Assert.Equal(withHidden ? packages.GetPackageByName("Hidden").GetError() : "", message.Text);
                ProgressBarUpdater.RetryClicked();
                Assert.False(retry.Visible);
            }
            finally
            {
                ProgressBarUpdater.OnProgressUpdate -= onUpdate;
                Fx.Routes.TryRemove("/pkg/slow-missing.zip", out _);
            }
        }
    }
}
