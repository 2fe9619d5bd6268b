/*
 * Runs the progress step of the installer wizard, showing a progress bar, status texts and hidden
 * Retry and Next buttons. Once the page is shown, it hands these controls to ProgressBarUpdater. A
 * COMPLETED progress event loads the next wizard form, and Retry returns to the terms page.
 * Closing while this page sits in the main form's content panel asks for confirmation, and the
 * message depends on the bar's value.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.Installation.Events;
using ZenveNo.Installation.WinForm;
using ZenveNo.Installation.Configuration;
using ZenveNo.Professional;
using System.ComponentModel;
using ZenveNo.UILayouts.UIComponents;
using InstallerApp;

namespace ZenveNo
{
    public class FrmProgressPage : DotWrapper.Components.DotForm
    {
        private IContainer components;
        private ButtonEx retryButton;
        private ButtonEx nextButton;
        private PictureBoxEx backgroundPicture;
        private ProgressBarEx progressBar;
        private RichTextBoxEx appNameText;
        private RichTextBoxEx messageText;
        private RichTextBoxEx titleText;
        private PictureBoxEx smallLogo;
        private PictureBoxEx largeLogo;
        private PictureBoxEx closeButton;
        private SimplePageIndicator pageIndicator;

        public FrmProgressPage()
        {
            InitializeComponent();
            // Moving closeButton from the form onto backgroundPicture makes it draw on top of the
            // docked background image.
            backgroundPicture.Controls.Add(closeButton);
            // HandleProgressUpdate is static, so this subscription holds no reference to the page
            // instance.
            ProgressBarUpdater.OnProgressUpdate += HandleProgressUpdate;
            Color inactiveColor = ConfigParser.GetConfig().GetColorValue("FriendlyNameUnselectedPageNumberColor");
            Color activeColor = ConfigParser.GetConfig().GetColorValue("FriendlyNameSelectedPageNumberColor");
            pageIndicator.SetCount(4, 2, inactiveColor, activeColor);
        }

        public static void HandleProgressUpdate(ProgressEventArgs progressEventArgs)
        {
            // Other progress states are ignored here and do not navigate.
            if (progressEventArgs.state == ProgressEventArgs.State.COMPLETED)
            {
                FormPageManager.GetManager().LoadNextForm();
            }
        }

        private void RetryButtonClick(object sender, EventArgs e)
        {
            // The updater hears of the retry before the wizard switches back to
            // TermsAcceptancePage.
            ProgressBarUpdater.RetryClicked();
            FormPageManager.GetManager().LoadFormName("TermsAcceptancePage");
        }

        public delegate bool InstallerEventHandler(object sender, EventArgs e);

        protected override void CloseForm(object sender, FormClosingEventArgs e)
        {
            // When this page is not in the main content panel, the close goes ahead without any
            // prompt.
            if (!Bootstrapper.MainForm.pnlContent.Controls.Contains(this))
            {
                return;
            }
            string confirmationMessage = ConfigParser.GetConfig().GetStringValue("UserCancelDuringInstall","");
            // A bar below 100 counts as an unfinished download, so the download message replaces
            // the install one. For example, 40 shows UserCancelDuringDownload, while 100 keeps
            // UserCancelDuringInstall; each defaults to an empty string.
            if (progressBar.Value < 100)
            {
                confirmationMessage = ConfigParser.GetConfig().GetStringValue("UserCancelDuringDownload","");
            }
            DialogResult result = MessageBox.Show(confirmationMessage, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                // User selected Yes, close the form
                Bootstrapper.MainForm.Close();
                // The installer is finalized with false after the main form is closed.
                ZenveNoManager.GetManager().FinalizeInstaller(false);
            }
            else if (result == DialogResult.No)
            {
                // User selected No, cancel the close event
                e.Cancel = true;
            }
        }

        protected override void OnShown(object sender, EventArgs e)
        {
            base.OnShown(sender, e);
            // The updater gets the controls only after the page is shown, which lets it drive the
            // bar, texts and button visibility.
            ProgressBarUpdater.SetComponents(progressBar, appNameText, messageText, retryButton, nextButton);
            TopMost = false;
            ZenveNoManager.GetManager().Activate();
        }

        //on mouse down event for the form
        protected override void BackgroundMouseDown(object sender, MouseEventArgs e)
        {
            base.BackgroundMouseDown(sender, e);
        }
        
        protected override void QuitButtonClick(object sender, EventArgs e)
        {
            base.QuitButtonClick(sender, e);
        }
        
        protected override void NextPage(object sender, EventArgs e)
        {
            base.NextPage(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Most controls route MouseDown to BackgroundMouseDown. Retry and Next start hidden until
        /// the updater reveals them.
        /// </summary>
        private void InitializeComponent()
        {
            progressBar = new ZenveNo.UILayouts.UIComponents.ProgressBarEx();
            appNameText = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            backgroundPicture = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            retryButton = new ZenveNo.UILayouts.UIComponents.ButtonEx();
            nextButton = new ZenveNo.UILayouts.UIComponents.ButtonEx();
            messageText = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            titleText = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            smallLogo = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            largeLogo = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            closeButton = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            pageIndicator = new ZenveNo.UILayouts.UIComponents.SimplePageIndicator();
            ((ISupportInitialize)backgroundPicture).BeginInit();
            ((ISupportInitialize)smallLogo).BeginInit();
            ((ISupportInitialize)largeLogo).BeginInit();
            ((ISupportInitialize)closeButton).BeginInit();
            SuspendLayout();
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.BackColor = System.Drawing.Color.FromArgb(23, 26, 38);
            progressBar.ColorLeft = System.Drawing.Color.FromArgb(0, 182, 255);
            progressBar.ColorRight = System.Drawing.Color.FromArgb(0, 88, 206);
            progressBar.Location = new System.Drawing.Point(99, 231);
            progressBar.Name = "BarraCargando";
            progressBar.Size = new System.Drawing.Size(411, 14);
            progressBar.TabIndex = 9;
            progressBar.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            appNameText.Anchor = AnchorStyles.Top;
            appNameText.AutoSize = true;
            appNameText.BorderStyle = BorderStyle.None;
            appNameText.Font = new System.Drawing.Font("Open Sans", 10.5f);
            appNameText.ForeColor = System.Drawing.Color.White;
            appNameText.Location = new System.Drawing.Point(99, 208);
            appNameText.Name = "AppName";
            appNameText.ReadOnly = true;
            appNameText.ScrollBars = RichTextBoxScrollBars.None;
            appNameText.Size = new System.Drawing.Size(411, 22);
            appNameText.TabIndex = 105;
            appNameText.Text = "Installing DotWrapper";
            appNameText.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            backgroundPicture.BackColor = System.Drawing.Color.Transparent;
            backgroundPicture.BackgroundImageLayout = ImageLayout.Stretch;
            backgroundPicture.Dock = DockStyle.Fill;
            backgroundPicture.Image = DotWrapper.Properties.Resources.BG;
            backgroundPicture.Location = new System.Drawing.Point(0, 0);
            backgroundPicture.Margin = new Padding(0);
            backgroundPicture.Name = "BG";
            backgroundPicture.Size = new System.Drawing.Size(600, 420);
            backgroundPicture.TabIndex = 6;
            backgroundPicture.TabStop = false;
            backgroundPicture.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            retryButton.Anchor = AnchorStyles.Top;
            retryButton.ColorLeft = System.Drawing.Color.FromArgb(0, 182, 255);
            retryButton.ColorRight = System.Drawing.Color.FromArgb(0, 88, 206);
            retryButton.Cursor = Cursors.Hand;
            retryButton.FlatStyle = FlatStyle.Flat;
            retryButton.Font = new System.Drawing.Font("Open Sans", 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            retryButton.ForeColor = System.Drawing.SystemColors.ButtonFace;
            retryButton.Location = new System.Drawing.Point(20, 364);
            retryButton.Margin = new Padding(0);
            retryButton.Name = "Cancela";
            retryButton.Size = new System.Drawing.Size(104, 36);
            retryButton.TabIndex = 11;
            retryButton.Text = "Retry";
            retryButton.UseVisualStyleBackColor = false;
            retryButton.Visible = false;
            retryButton.Click += new EventHandler(RetryButtonClick);
            nextButton.Anchor = AnchorStyles.Top;
            nextButton.ColorLeft = System.Drawing.Color.FromArgb(0, 182, 255);
            nextButton.ColorRight = System.Drawing.Color.FromArgb(0, 88, 206);
            nextButton.Cursor = Cursors.Hand;
            nextButton.FlatStyle = FlatStyle.Flat;
            nextButton.Font = new System.Drawing.Font("Open Sans", 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            nextButton.ForeColor = System.Drawing.SystemColors.ButtonFace;
            nextButton.Location = new System.Drawing.Point(476, 364);
            nextButton.Margin = new Padding(0);
            nextButton.Name = "Continuar";
            nextButton.Size = new System.Drawing.Size(104, 36);
            nextButton.TabIndex = 3;
            nextButton.Text = "Next";
            nextButton.UseVisualStyleBackColor = false;
            nextButton.Visible = false;
            nextButton.Click += new EventHandler(NextPage);
            messageText.Anchor = AnchorStyles.Top;
            messageText.AutoSize = true;
            messageText.BackColor = System.Drawing.Color.FromArgb(206, 207, 209);
            messageText.BorderStyle = BorderStyle.None;
            messageText.Font = new System.Drawing.Font("Open Sans", 11.25f);
            messageText.ForeColor = System.Drawing.Color.FromArgb(206, 207, 209);
            messageText.Location = new System.Drawing.Point(99, 112);
            messageText.Name = "Texto";
            messageText.ReadOnly = true;
            messageText.ScrollBars = RichTextBoxScrollBars.None;
            messageText.Size = new System.Drawing.Size(315, 71);
            messageText.TabIndex = 105;
            messageText.Text = "Please wait while we install\r\nDotWrapper Version 11.1.5 on your computer.\r\nThis may take several minutes...";
            messageText.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            titleText.AutoSize = true;
            titleText.BackColor = System.Drawing.SystemColors.Control;
            titleText.BorderStyle = BorderStyle.None;
            titleText.Font = new System.Drawing.Font("Open Sans", 7.5f);
            titleText.ForeColor = System.Drawing.SystemColors.Window;
            titleText.Location = new System.Drawing.Point(35, 12);
            titleText.Name = "ZenveNo";
            titleText.ReadOnly = true;
            titleText.ScrollBars = RichTextBoxScrollBars.None;
            titleText.Size = new System.Drawing.Size(198, 16);
            titleText.TabIndex = 203;
            titleText.Text = "DotAzure Installer";
            titleText.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            smallLogo.Anchor = AnchorStyles.Top;
            smallLogo.BackColor = System.Drawing.Color.FromArgb(25, 27, 49);
            smallLogo.BackgroundImageLayout = ImageLayout.Center;
            smallLogo.Image = DotWrapper.Properties.Resources.Logo;
            smallLogo.Location = new System.Drawing.Point(10, 10);
            smallLogo.Name = "ZenveNoLogo";
            smallLogo.Size = new System.Drawing.Size(16, 16);
            smallLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            smallLogo.TabIndex = 202;
            smallLogo.TabStop = false;
            smallLogo.Rounded = true;
            smallLogo.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            largeLogo.Anchor = AnchorStyles.Top;
            largeLogo.BackColor = System.Drawing.Color.FromArgb(25, 27, 49);
            largeLogo.BackgroundImageLayout = ImageLayout.Center;
            largeLogo.Image = DotWrapper.Properties.Resources.Logo;
            largeLogo.Location = new System.Drawing.Point(420, 93);
            largeLogo.Name = "ZenveNoLogo";
            largeLogo.Size = new System.Drawing.Size(90, 90);
            largeLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            largeLogo.TabIndex = 204;
            largeLogo.TabStop = false;
            largeLogo.Rounded = true;
            largeLogo.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeButton.BackColor = System.Drawing.Color.Transparent;
            closeButton.BackgroundImageLayout = ImageLayout.Center;
            closeButton.Cursor = Cursors.Hand;
            closeButton.Image = DotWrapper.Properties.Resources.Close_Icon;
            closeButton.Location = new System.Drawing.Point(574, 10);
            closeButton.Name = "ButtonClose";
            closeButton.Size = new System.Drawing.Size(16, 16);
            closeButton.TabIndex = 205;
            closeButton.TabStop = false;
            closeButton.Click += new EventHandler(QuitButtonClick);
            pageIndicator.BackColor = System.Drawing.Color.Transparent;
            pageIndicator.ForeColor = Color.Transparent;
            pageIndicator.Location = new System.Drawing.Point(239, 0);
            pageIndicator.Name = "SimplePageIndicator1";
            pageIndicator.Size = new System.Drawing.Size(122, 32);
            pageIndicator.TabIndex = 206;
            AcceptButton = nextButton;
            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            BackgroundImage = DotWrapper.Properties.Resources.BG;
            ClientSize = new System.Drawing.Size(600, 420);
            Controls.Add(pageIndicator);
            Controls.Add(closeButton);
            Controls.Add(largeLogo);
            Controls.Add(titleText);
            Controls.Add(smallLogo);
            Controls.Add(messageText);
            Controls.Add(progressBar);
            Controls.Add(appNameText);
            Controls.Add(retryButton);
            Controls.Add(nextButton);
            Controls.Add(backgroundPicture);
            FormBorderStyle = FormBorderStyle.None;
            Name = "ProgressPage";
            Text = "";
            ((ISupportInitialize)backgroundPicture).EndInit();
            ((ISupportInitialize)smallLogo).EndInit();
            ((ISupportInitialize)largeLogo).EndInit();
            ((ISupportInitialize)closeButton).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
