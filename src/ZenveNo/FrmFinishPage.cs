/*
 * The last page of the install wizard. The constructor marks step 4 of 4 as current and hides the
 * launch check box when the config names no program. Finish finalizes the installer, may start the
 * configured program on a separate thread, then closes the main form. CloseForm closes the main
 * form first and then finalizes. It does neither unless this page sits in the main form's content
 * panel.
 */
#pragma warning disable 108

namespace ZenveNo
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Drawing;
    using global::System.Threading;
    using global::System.Windows.Forms;

    using DotWrapper.Components;
    using Infrastructure;
    using ZenveNo.Installation.Configuration;
    using ZenveNo.Professional;
    using global::ZenveNo.UILayouts.UIComponents;
    using InstallerApp;


    public partial class FrmFinishPage : DotForm
    {
        #region Construct

        public FrmFinishPage()
        {
            InitializeComponent();

            // Moving the close icon onto the background picture lets its transparent back colour
            // show that picture rather than the form.
            backgroundPictureBox.Controls.Add(closePictureBox);

            var inactiveColor = ConfigParser.GetConfig().GetColorValue(CnfParameters.SHADOW_INACTIVECOLOR);
            var activeColor = ConfigParser.GetConfig().GetColorValue(CnfParameters.SHADOW_ACTIVECOLOR);
            // Four steps, with this page (index 3, the last) as the current one.
            pageIndicator.SetCount(4, 3, inactiveColor, activeColor);

            // Handle exe
            if (ConfigParser.GetConfig().GetStringValue(CnfParameters.FINISHPAGE_EXE, "") == "")
            {
                // With no program configured the box is hidden, so FinishButtonClick skips the
                // launch even though the box starts checked.
                this.launchCheckBox.Visible = false;
            }
        }

        #endregion Construct

        #region Helper

        private void RunExe()
        {
            string programFilesDir = KnownFolders.GetPath(KnownFolder.ProgramFiles);

            string commonDesktopDir = Environment.ExpandEnvironmentVariables(Consts.ENV_COMMON_DESKTOP);

            // The setting is treated as relative to Program Files. If no file exists there, the
            // common desktop folder is tried. If neither has it, nothing runs.
            string exePath = System.IO.Path.Combine(programFilesDir, ConfigParser.GetConfig().GetStringValue(CnfParameters.FINISHPAGE_EXE, ""));
            if (!System.IO.File.Exists(exePath))
            {
                exePath = System.IO.Path.Combine(commonDesktopDir, ConfigParser.GetConfig().GetStringValue(CnfParameters.FINISHPAGE_EXE, ""));
                if (!System.IO.File.Exists(exePath))
                    return;
            }

            try
            {
                System.Diagnostics.Process.Start(exePath);
            }
            catch
            {
                // Start failures are swallowed, so the launch thread simply ends.
                return;
            }
        }

        #endregion Helper

        protected override void CloseForm(object sender, FormClosingEventArgs e)
        {
            // Returns without closing or finalizing when another page is hosted.
            if (!Bootstrapper.MainForm.pnlContent.Controls.Contains(this))
                return;

            Bootstrapper.MainForm.Close();
            ZenveNoManager.GetManager().FinalizeInstaller(false);
        }

        protected override void OnShown(object sender, EventArgs e)
        {
            base.OnShown(sender, e);

            this.TopMost = false;
        }

        #region Event

        private void FinishButtonClick(object sender, EventArgs e)
        {
            ZenveNoManager.GetManager().FinalizeInstaller(false);

            if (this.launchCheckBox.Visible && this.launchCheckBox.Checked)
            {
                // Running the launch on its own thread lets the main form close without waiting
                // for the file checks and process start.
                Thread thread = new Thread(() => RunExe());
                thread.Start();
            }

            Bootstrapper.MainForm.Close();
        }

        protected override void BackgroundMouseDown(object sender, MouseEventArgs e)
        {
            base.BackgroundMouseDown(sender, e);
        }

        protected override void QuitButtonClick(object sender, EventArgs e)
        {
            base.QuitButtonClick(sender, e);
        }

        #endregion Event
    }
}
