/*
 * Shows optional product offers one at a time inside offerPanel, driven by a ProductLayoutManager.
 * A caller passes the manager to AttachLayoutManager, which shows index 0 and keeps the returned
 * index in _layoutIndex. Each Next click registers the decision for the shown product and asks for
 * the following index. When no further product is shown, LeaveOffers runs and the base form moves
 * on.
 */
using ZenveNo.UILayouts.ProductLayouts;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.Installation.Configuration;
using ZenveNo.UILayouts.UIComponents;

namespace ZenveNo
{
    /// <summary>
    /// Optional offers step: shows each optional product's layout in turn; Next registers the
    /// user's decision for the shown one, and after the last one leaves the offers.
    /// </summary>
    public class FrmOptionalPage : DotWrapper.Components.DotForm
    {
        private IContainer components;
        private ButtonEx nextButton;
        private PictureBoxEx backgroundPicture;
        private RichTextBoxEx titleText;
        private PictureBoxEx smallLogo;
        private PictureBoxEx closeButton;
        private SimplePageIndicator pageIndicator;
        private Panel offerPanel;

        private ProductLayoutManager _layoutManager;

        /// <summary>
        /// Index of the product shown in offerPanel; -1 when none is.
        /// </summary>
        private int _layoutIndex = -1;

        #region Constructor and Destructor

        public FrmOptionalPage() 
        {
            InitializeComponent();
            // Parenting the close icon to the background picture lets it draw over the image.
            backgroundPicture.Controls.Add(closeButton);
            Color inactiveColor = ConfigParser.GetConfig().GetColorValue("FriendlyNameUnselectedPageNumberColor");
            Color activeColor = ConfigParser.GetConfig().GetColorValue("FriendlyNameSelectedPageNumberColor");
            // The indicator's inactive and active colours are read from the installer
            // configuration rather than set in the designer.
            pageIndicator.SetCount(4, 1, inactiveColor, activeColor);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this guard skips
            // it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// Takes the page's layout manager and shows its first product.
        /// </summary>
        public void AttachLayoutManager(ProductLayoutManager layoutManager)
        {
            // The binder keeps the last offers page it built; once that page is gone it shows
            // no layouts.
            if (IsDisposed)
            {
                return;
            }
            ApplyProductLayout(layoutManager);
        }

        /// <summary>
        /// Shows the first optional product of the layout manager, if any.
        /// </summary>
        internal void ApplyProductLayout(ProductLayoutManager selectedProductLayout)
        {
            _layoutManager = selectedProductLayout;
            // ShowLayout returns the index it displayed, or a negative value when nothing was
            // shown. A null manager leaves the index at -1, so NextPage goes straight to the base
            // step.
            _layoutIndex = _layoutManager != null ? _layoutManager.ShowLayout(0, offerPanel) : -1;
        }

        protected override void NextPage(object sender, EventArgs e)
        {
            if (_layoutManager != null)
            {
                // A negative index means no product is on screen, so there is no decision to
                // register.
                if (_layoutIndex >= 0)
                {
                    _layoutManager.RegisterDecision();
                    // For example, if index 1 was shown, this asks for index 2. A negative result
                    // means the last offer has passed.
                    _layoutIndex = _layoutManager.ShowLayout(_layoutIndex + 1, offerPanel);
                    if (_layoutIndex >= 0)
                    {
                        // Another offer is now shown, so the page stays and base.NextPage is not
                        // called.
                        return;
                    }
                }
                // Past the last offer: products still undecided are discarded.
                _layoutManager.LeaveOffers();
            }
            base.NextPage(sender, e);
        }

        protected override void BackgroundMouseDown(object sender, MouseEventArgs e)
        {
            base.BackgroundMouseDown(sender, e);
        }

        protected override void QuitButtonClick(object sender, EventArgs e)
        {
            base.QuitButtonClick(sender, e);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Controls added later sit lower in the z-order, so backgroundPicture, added last, is
        /// behind everything else. Mouse-downs on the form, background, title and logo all go to
        /// BackgroundMouseDown.
        /// </summary>
        private void InitializeComponent()
        {
            backgroundPicture = new PictureBoxEx();
            nextButton = new ButtonEx();
            titleText = new RichTextBoxEx();
            smallLogo = new PictureBoxEx();
            closeButton = new PictureBoxEx();
            pageIndicator = new SimplePageIndicator();
            offerPanel = new Panel();
            ((ISupportInitialize)backgroundPicture).BeginInit();
            ((ISupportInitialize)smallLogo).BeginInit();
            ((ISupportInitialize)closeButton).BeginInit();
            SuspendLayout();
            backgroundPicture.BackColor = Color.Transparent;
            backgroundPicture.BackgroundImageLayout = ImageLayout.Stretch;
            backgroundPicture.Dock = DockStyle.Fill;
            backgroundPicture.Image = DotWrapper.Properties.Resources.BG;
            backgroundPicture.Location = new Point(0, 0);
            backgroundPicture.Margin = new Padding(0);
            backgroundPicture.Name = "BG";
            backgroundPicture.Size = new Size(600, 420);
            backgroundPicture.TabIndex = 6;
            backgroundPicture.TabStop = false;
            backgroundPicture.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            offerPanel.BackColor = Color.Transparent;
            offerPanel.Location = new Point(0, 36);
            offerPanel.Margin = new Padding(0);
            offerPanel.Name = "OfferPanel";
            offerPanel.Size = new Size(600, 320);
            offerPanel.TabIndex = 1;
            nextButton.Anchor = AnchorStyles.Top;
            nextButton.BorderThickness = 0;
            nextButton.ColorLeft = Color.FromArgb(0, 182, 255);
            nextButton.ColorRight = Color.FromArgb(0, 88, 206);
            nextButton.Cursor = Cursors.Hand;
            nextButton.FlatStyle = FlatStyle.Flat;
            nextButton.Font = new Font("Open Sans", 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            nextButton.ForeColor = SystemColors.ButtonFace;
            nextButton.Location = new Point(476, 364);
            nextButton.Margin = new Padding(0);
            nextButton.Name = "Continuar";
            nextButton.Radius = 10;
            nextButton.Size = new Size(104, 36);
            nextButton.TabIndex = 3;
            nextButton.Text = "Next";
            nextButton.TextUpperCase = false;
            nextButton.UseVisualStyleBackColor = false;
            nextButton.Click += new EventHandler(NextPage);
            titleText.AutoSize = true;
            titleText.BackColor = SystemColors.Control;
            titleText.BorderStyle = BorderStyle.None;
            titleText.Font = new Font("Open Sans", 7.5f);
            titleText.ForeColor = SystemColors.Window;
            titleText.Location = new Point(35, 12);
            titleText.Name = "ZenveNo";
            titleText.ReadOnly = true;
            titleText.ScrollBars = RichTextBoxScrollBars.None;
            titleText.Size = new Size(198, 16);
            titleText.TabIndex = 203;
            titleText.Text = "DotAzure Installer";
            titleText.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            smallLogo.Anchor = AnchorStyles.Top;
            smallLogo.BackColor = Color.FromArgb(25, 27, 49);
            smallLogo.BackgroundImageLayout = ImageLayout.Center;
            smallLogo.Image = DotWrapper.Properties.Resources.Logo;
            smallLogo.Location = new Point(10, 10);
            smallLogo.Name = "ZenveNoLogo";
            smallLogo.Size = new Size(16, 16);
            smallLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            smallLogo.TabIndex = 202;
            smallLogo.TabStop = false;
            smallLogo.Rounded = true;
            smallLogo.MouseDown += new MouseEventHandler(BackgroundMouseDown);
            closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeButton.BackColor = Color.Transparent;
            closeButton.BackgroundImageLayout = ImageLayout.Center;
            closeButton.Cursor = Cursors.Hand;
            closeButton.Image = DotWrapper.Properties.Resources.Close_Icon;
            closeButton.Location = new Point(574, 10);
            closeButton.Name = "ButtonClose";
            closeButton.Size = new Size(16, 16);
            closeButton.TabIndex = 205;
            closeButton.TabStop = false;
            closeButton.Click += new EventHandler(QuitButtonClick);
            pageIndicator.BackColor = Color.Transparent;
            pageIndicator.ForeColor = Color.Transparent;
            pageIndicator.Location = new Point(239, 0);
            pageIndicator.Name = "SimplePageIndicator1";
            pageIndicator.Size = new Size(122, 32);
            pageIndicator.TabIndex = 206;
            AcceptButton = nextButton;
            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(0, 0, 0);
            BackgroundImage = DotWrapper.Properties.Resources.BG;
            ClientSize = new Size(600, 420);
            Controls.Add(pageIndicator);
            Controls.Add(closeButton);
            Controls.Add(titleText);
            Controls.Add(smallLogo);
            Controls.Add(offerPanel);
            Controls.Add(nextButton);
            Controls.Add(backgroundPicture);
            FormBorderStyle = FormBorderStyle.None;
            Name = "OptionalPage";
            Text = "";
            MouseDown += new MouseEventHandler(BackgroundMouseDown);
            ((ISupportInitialize)backgroundPicture).EndInit();
            ((ISupportInitialize)smallLogo).EndInit();
            ((ISupportInitialize)closeButton).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
