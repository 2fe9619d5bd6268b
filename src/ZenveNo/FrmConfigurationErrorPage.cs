using System;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using ZenveNo.UILayouts.UIComponents;
using ZenveNo.UILayouts.ProductLayouts;
using ZenveNo.Professional;
using DotWrapper.Components;
using InstallerApp;

namespace ZenveNo
{
    /// <summary>
    /// Error page hosted inside the main installer window; closing it while it is hosted shuts the
    /// installer down.
    /// </summary>
    public class FrmConfigurationErrorPage : DotForm
    {
        //=============================================================================================================================================================
        private System.ComponentModel.IContainer components;
        private PictureBoxEx PicBoxBackground;
        private RichTextBoxEx LblPage;
        private RichTextBoxEx LblSlogan;
        private RichTextBoxEx LblDescription;
        private ButtonEx BtnQuit;
        private PictureBoxEx BtnClose;
        private PictureBoxEx PicBoxIconError;
        private PictureBoxEx PicBoxLogo;
        /// <summary>
        /// Added before the background picture box, so it lies above it.
        /// </summary>
        private SimplePageIndicator objSimplePageIndicator;

        //=============================================================================================================================================================
        // EVENT METHODS   
        //=============================================================================================================================================================
        public FrmConfigurationErrorPage()
        {
            // This call is required by the designer.

            this.InitializeComponent();
            // Add any initialization after the InitializeComponent() call.

            this.PicBoxBackground.Controls.Add(this.BtnClose);
        }


        //=============================================================================================================================================================
        protected override void BackgroundMouseDown(object sender, MouseEventArgs e)
        {
            base.BackgroundMouseDown(sender, e);
        }

        /// <summary>
        /// Base handling runs before TopMost is cleared, so this page does not stay above other
        /// windows once it is shown.
        /// </summary>
        protected override void OnShown(object sender, EventArgs e)
        {
            base.OnShown(sender, e);
            TopMost = false;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------------------------------
        protected override void QuitButtonClick(object sender, EventArgs e)
        {
            // Both the quit button and the close icon are wired to this handler.
            base.QuitButtonClick(sender, e);
        }


        //--------------------------------------------------------------------------------
        protected override void CloseForm(object sender, FormClosingEventArgs e)
        {
            // Only act while this page is the one hosted in the main form's content panel; a page
            // that has already been swapped out must not close the installer.
            if (!Bootstrapper.MainForm.pnlContent.Controls.Contains(this))
                return;

            // The main window closes first, then the installer is finalized with false, which this
            // error path always passes.
            Bootstrapper.MainForm.Close();
            ZenveNoManager.GetManager().FinalizeInstaller(false);
        }
        #region Windows Form Designer generated code

        //------------------------------------------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfigurationErrorPage));
            this.LblDescription = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            this.LblSlogan = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            this.LblPage = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            this.objSimplePageIndicator = new ZenveNo.UILayouts.UIComponents.SimplePageIndicator();
            this.BtnQuit = new ZenveNo.UILayouts.UIComponents.ButtonEx();
            this.PicBoxLogo = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.BtnClose = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.PicBoxIconError = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.PicBoxBackground = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIconError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // LblDescription
            // 
            this.LblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblDescription.AutoSize = true;
            this.LblDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(209)))));
            this.LblDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LblDescription.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.LblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(209)))));
            this.LblDescription.Location = new System.Drawing.Point(99, 183);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.ReadOnly = true;
            this.LblDescription.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.LblDescription.Size = new System.Drawing.Size(308, 22);
            this.LblDescription.TabIndex = 99;
            this.LblDescription.Text = "description_configuration_error";
            this.LblDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // LblSlogan
            // 
            this.LblSlogan.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblSlogan.AutoSize = true;
            this.LblSlogan.BackColor = System.Drawing.SystemColors.Control;
            this.LblSlogan.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LblSlogan.Font = new System.Drawing.Font("Segoe UI", 19.5F, System.Drawing.FontStyle.Bold);
            this.LblSlogan.ForeColor = System.Drawing.SystemColors.Window;
            this.LblSlogan.Location = new System.Drawing.Point(99, 142);
            this.LblSlogan.Name = "LblSlogan";
            this.LblSlogan.ReadOnly = true;
            this.LblSlogan.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.LblSlogan.Size = new System.Drawing.Size(308, 41);
            this.LblSlogan.TabIndex = 99;
            this.LblSlogan.Text = "header_configuration_error";
            this.LblSlogan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // LblPage
            // 
            this.LblPage.AutoSize = true;
            this.LblPage.BackColor = System.Drawing.SystemColors.Control;
            this.LblPage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LblPage.Font = new System.Drawing.Font("Segoe UI", 7.5F);
            this.LblPage.ForeColor = System.Drawing.SystemColors.Window;
            this.LblPage.Location = new System.Drawing.Point(35, 12);
            this.LblPage.Name = "LblPage";
            this.LblPage.ReadOnly = true;
            this.LblPage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.LblPage.Size = new System.Drawing.Size(198, 16);
            this.LblPage.TabIndex = 101;
            this.LblPage.Text = "title_setup";
            this.LblPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // objSimplePageIndicator
            // 
            this.objSimplePageIndicator.BackColor = System.Drawing.Color.Transparent;
            this.objSimplePageIndicator.Location = new System.Drawing.Point(167, 0);
            this.objSimplePageIndicator.Name = "objSimplePageIndicator";
            this.objSimplePageIndicator.Size = new System.Drawing.Size(269, 57);
            this.objSimplePageIndicator.TabIndex = 200;
            // 
            // BtnQuit
            // 
            this.BtnQuit.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnQuit.ColorLeft = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(182)))), ((int)(((byte)(255)))));
            this.BtnQuit.ColorRight = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(88)))), ((int)(((byte)(206)))));
            this.BtnQuit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnQuit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnQuit.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.BtnQuit.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.BtnQuit.Location = new System.Drawing.Point(476, 364);
            this.BtnQuit.Margin = new System.Windows.Forms.Padding(0);
            this.BtnQuit.Name = "BtnQuit";
            this.BtnQuit.Size = new System.Drawing.Size(104, 36);
            this.BtnQuit.TabIndex = 3;
            this.BtnQuit.Text = "btnquit";
            this.BtnQuit.UseVisualStyleBackColor = false;
            this.BtnQuit.Click += new System.EventHandler(this.QuitButtonClick);
            // 
            // PicBoxLogo
            // 
            this.PicBoxLogo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PicBoxLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(27)))), ((int)(((byte)(49)))));
            this.PicBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PicBoxLogo.Image = global::DotWrapper.Properties.Resources.Logo;
            this.PicBoxLogo.Location = new System.Drawing.Point(10, 10);
            this.PicBoxLogo.Name = "PicBoxLogo";
            this.PicBoxLogo.Size = new System.Drawing.Size(16, 16);
            this.PicBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PicBoxLogo.TabIndex = 100;
            this.PicBoxLogo.TabStop = false;
            this.PicBoxLogo.Rounded = true;
            this.PicBoxLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.BtnClose.BackColor = System.Drawing.Color.Transparent;
            this.BtnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.Location = new System.Drawing.Point(574, 10);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(16, 16);
            this.BtnClose.TabIndex = 22;
            this.BtnClose.TabStop = false;
            this.BtnClose.Click += new System.EventHandler(this.QuitButtonClick);
            // 
            // PicBoxIconError
            // 
            this.PicBoxIconError.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PicBoxIconError.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(27)))), ((int)(((byte)(49)))));
            this.PicBoxIconError.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PicBoxIconError.Image = global::DotWrapper.Properties.Resources.Error_Gears;
            this.PicBoxIconError.Location = new System.Drawing.Point(411, 123);
            this.PicBoxIconError.Name = "PicBoxIconError";
            this.PicBoxIconError.Size = new System.Drawing.Size(90, 90);
            this.PicBoxIconError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PicBoxIconError.TabIndex = 18;
            this.PicBoxIconError.TabStop = false;
            this.PicBoxIconError.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // PicBoxBackground
            // 
            this.PicBoxBackground.BackColor = System.Drawing.Color.Transparent;
            this.PicBoxBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PicBoxBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PicBoxBackground.Image = global::DotWrapper.Properties.Resources.BG;
            this.PicBoxBackground.Location = new System.Drawing.Point(0, 0);
            this.PicBoxBackground.Margin = new System.Windows.Forms.Padding(0);
            this.PicBoxBackground.Name = "PicBoxBackground";
            this.PicBoxBackground.Size = new System.Drawing.Size(600, 420);
            this.PicBoxBackground.TabIndex = 6;
            this.PicBoxBackground.TabStop = false;
            this.PicBoxBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // FrmConfigurationErrorPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::DotWrapper.Properties.Resources.BG;
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.LblPage);
            this.Controls.Add(this.PicBoxLogo);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.LblSlogan);
            this.Controls.Add(this.PicBoxIconError);
            this.Controls.Add(this.BtnQuit);
            this.Controls.Add(this.LblDescription);
            this.Controls.Add(this.objSimplePageIndicator);
            this.Controls.Add(this.PicBoxBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmConfigurationErrorPage";
            this.Text = "Setup";
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxIconError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxBackground)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
