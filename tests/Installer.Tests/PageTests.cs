/*
 * Loads each wizard page into the main window through FormPageManager and checks what it shows and
 * where its buttons lead. It covers the welcome page's footer links, the finish page's launch box,
 * the localised error page, and the single switch to the finish page when progress completes.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZenveNo;
using ZenveNo.Installation.Configuration;
using ZenveNo.Installation.Events;
using ZenveNo.Installation.WinForm;
using ZenveNo.UILayouts.UIComponents;

namespace Installer.Tests
{
    /// <summary>The pages, each loaded into the main window through the program's page binder.</summary>
    public class PageTests
    {
        private static FormPageManager Pages => FormPageManager.GetManager();

        [Theory]
        [InlineData("2924", "3102", "3170")]
        [InlineData("2982", "3170", "3102")]
        public void Welcome_HidesFooterLinkWithEmptySetting_NextLoadsNextPage(string setting, string hidden, string shown)
        {
            Fx.NewRun();
            // The empty command-line value overrides the setting, so the footer link tied to it is
            // hidden while the other stays visible; the two rows swap which link is which.
            CmdReader.CmdParams[setting] = "";
            Pages.LoadFormName("TermsAcceptancePage");
            var page = Fx.Page;
            Assert.IsType<FrmWelcomePage>(page);
            Assert.True(Fx.WaitFor(() => !Fx.Find<RichTextBoxEx>(page, hidden).Visible));
            Assert.True(Fx.Find<RichTextBoxEx>(page, shown).Visible);

            Fx.Find<ButtonEx>(page, "2884").PerformClick();
            Assert.IsType<FrmOptionalPage>(Fx.Page);
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("Lumora/setup.exe", true)]
        public void Finish_ShowsLaunchBoxOnlyWhenExeIsSet(string exe, bool shown)
        {
            Fx.NewRun();
            // An empty executable hides the launch checkbox; any path shows it.
            CmdReader.CmdParams[CnfParameters.FINISHPAGE_EXE] = exe;
            Pages.LoadFormName("uYeq3dCF2aLa1Miy");
            Assert.IsType<FrmFinishPage>(Fx.Page);
            Assert.Equal(shown, Fx.Find<CheckBox>(Fx.Page, "launchCheckBox").Visible);
        }

        /// <summary>
        /// An unknown locale falls back to the same texts as en-US.
        /// </summary>
        [Theory]
        [InlineData("en-US", "Setup", "Quit")]
        [InlineData("3660", "Installation", "Beenden")]
        [InlineData("xx-XX", "Setup", "Quit")]
        public void ConfigurationError_ShowsLocaleTexts(string locale, string title, string quit)
        {
            Fx.NewRun();
            Pages.SetUserSelectedLocale(locale);
            Pages.LoadFormName("ErrorWizard");
            Assert.IsType<FrmConfigurationErrorPage>(Fx.Page);
            Assert.Equal(title, Fx.Find<RichTextBoxEx>(Fx.Page, "LblPage").Text);
            Assert.Equal(quit, Fx.Find<ButtonEx>(Fx.Page, "BtnQuit").Text);
            var controls = Fx.Page.Controls;
            // In Windows Forms a lower child index is nearer the front, so the page indicator must
            // sit above the background picture.
            Assert.True(controls.GetChildIndex(Fx.Find<SimplePageIndicator>(Fx.Page, "objSimplePageIndicator")) < controls.GetChildIndex(Fx.Find<PictureBoxEx>(Fx.Page, "PicBoxBackground")));
            // Restores the default locale so later tests see the en-US texts.
            Pages.SetUserSelectedLocale("en-US");
        }

        [Fact]
        public void CompletedProgress_LoadsFinishPageOnce()
        {
            Fx.NewRun();
            Pages.LoadFormName("vy7Z59bN");
            ProgressBarUpdater.HandleProgress(new ProgressEventArgs("", 100, 1, 1, 0, true));
            Assert.True(Fx.WaitFor(() => Fx.Page is FrmFinishPage));
            var finish = Fx.Page;

            // A second completed report must neither load another finish page nor dispose the one
            // already shown.
            ProgressBarUpdater.HandleProgress(new ProgressEventArgs("", 100, 1, 1, 0, true));
            Fx.Pump(300);
            Assert.Same(finish, Fx.Page);
            Assert.False(finish.IsDisposed);
        }
    }
}
