/*
 * Builds a borderless, topmost 600x420 welcome screen whose captions, font name and control names
 * come from ResourceStrings.StringDecoder.Decode by index. The constructor runs the layout, gives
 * two ConfigParser colours to a four-step page indicator and routes Next clicks to NextPage. Mouse
 * presses on the background and most labels reach BackgroundMouseDown, and OnShown hides each
 * footer link whose configured string is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.Installation.Configuration;
using ZenveNo.UILayouts.UIComponents;
using DotWrapper.Components;
using DotWrapper.Properties;

namespace ZenveNo
{
    public class FrmWelcomePage : DotForm
    {
        private IContainer components;
        private RichTextBoxEx txtSubtitle;
        private RichTextBoxEx txtTitle;
        private RichTextBoxEx txtHeaderTitle;
        private RichTextBoxEx txtFooterLinkTop;
        private RichTextBoxEx txtFooterLinkBottom;
        private RichTextBoxEx txtDescription;
        private ButtonEx btnNext;
        private PictureBoxEx picBackground;
        private PictureBoxEx picClose;
        private PictureBoxEx picProductLogo;
        private PictureBoxEx picHeaderLogo;
        private PictureBoxEx picDescriptionIcon;
        private SimplePageIndicator pageIndicator;
        private RichTextBoxEx txtFooterRight;

        #region Constructor and Destructor

        public FrmWelcomePage()
        {
            InitializeComponent();
            // With a transparent back colour, picClose is moved onto the background picture so it
            // draws over that picture; picBackground starts at (0, 0), so picClose keeps its
            // position.
            picBackground.Controls.Add(picClose);
            Color selectedColor = ConfigParser.GetConfig().GetColorValue(ResourceStrings.StringDecoder.Decode(764));
            Color unselectedColor = ConfigParser.GetConfig().GetColorValue(ResourceStrings.StringDecoder.Decode(834));
            // The unselected colour is passed before the selected one, the reverse of the order
            // they were read in.
            pageIndicator.SetCount(4, 0, unselectedColor, selectedColor);
            btnNext.Click += new EventHandler(NextPage);
            txtFooterRight.SelectionAlignment = HorizontalAlignment.Right;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region UI Event Handlers

        private void FitTextBoxToText(object sender, EventArgs e)
        {
            // Only the two footer links' TextChanged events call this, so sender is a RichTextBox.
            RichTextBox textBox = sender as RichTextBox;
            using (Graphics graphics = Graphics.FromHwnd(textBox.Handle))
            {
                SizeF textSize = graphics.MeasureString(textBox.Text, textBox.Font);
                // ToSize truncates: a measured 80.7 x 14.2 gives 80 x 14.
                textBox.Size = textSize.ToSize();
            }
        }

        protected override void BackgroundMouseDown(object sender, MouseEventArgs e)
        {
            base.BackgroundMouseDown(sender, e);
        }

        protected override void QuitButtonClick(object sender, EventArgs e)
        {
            base.QuitButtonClick(sender, e);
        }

        protected override void OnShown(object sender, EventArgs e)
        {
            base.OnShown(sender, e);
            // The fallback argument is "", so if that default is returned, the link is hidden too.
            if (ConfigParser.GetConfig().GetStringValue(ResourceStrings.StringDecoder.Decode(2924), "") == "")
            {
                txtFooterLinkTop.Visible = false;
            }
            if (ConfigParser.GetConfig().GetStringValue(ResourceStrings.StringDecoder.Decode(2982), "") == "")
            {
                txtFooterLinkBottom.Visible = false;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Layout stays suspended and the picture boxes stay in BeginInit until all properties are
        /// set; EndInit, ResumeLayout(false) and PerformLayout then apply them in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmWelcomePage));
            this.txtSubtitle = new RichTextBoxEx();
            this.txtTitle = new RichTextBoxEx();
            this.txtHeaderTitle = new RichTextBoxEx();
            this.txtFooterLinkTop = new RichTextBoxEx();
            this.txtFooterLinkBottom = new RichTextBoxEx();
            this.picBackground = new PictureBoxEx();
            this.txtDescription = new RichTextBoxEx();
            this.pageIndicator = new SimplePageIndicator();
            this.txtFooterRight = new RichTextBoxEx();
            this.picDescriptionIcon = new PictureBoxEx();
            this.picHeaderLogo = new PictureBoxEx();
            this.picClose = new PictureBoxEx();
            this.picProductLogo = new PictureBoxEx();
            this.btnNext = new ButtonEx();
            ((ISupportInitialize)this.picBackground).BeginInit();
            ((ISupportInitialize)this.picDescriptionIcon).BeginInit();
            ((ISupportInitialize)this.picHeaderLogo).BeginInit();
            ((ISupportInitialize)this.picClose).BeginInit();
            ((ISupportInitialize)this.picProductLogo).BeginInit();
            this.SuspendLayout();
            // 
            // txtSubtitle
            // 
            this.txtSubtitle.Alignment = HorizontalAlignment.Left;
            this.txtSubtitle.Anchor = AnchorStyles.Top;
            this.txtSubtitle.AutoSize = true;
            this.txtSubtitle.BackColor = Color.FromArgb(206, 207, 209);
            this.txtSubtitle.BorderStyle = BorderStyle.None;
            this.txtSubtitle.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 12f);
            this.txtSubtitle.ForeColor = Color.FromArgb(206, 207, 209);
            this.txtSubtitle.Location = new Point(108, 110);
            this.txtSubtitle.Name = ResourceStrings.StringDecoder.Decode(332);
            this.txtSubtitle.ReadOnly = true;
            this.txtSubtitle.ScrollBars = RichTextBoxScrollBars.None;
            this.txtSubtitle.Size = new Size(308, 22);
            this.txtSubtitle.TabIndex = 99;
            this.txtSubtitle.Text = ResourceStrings.StringDecoder.Decode(3044);
            this.txtSubtitle.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // txtTitle
            // 
            this.txtTitle.Alignment = HorizontalAlignment.Left;
            this.txtTitle.Anchor = AnchorStyles.Top;
            this.txtTitle.AutoSize = true;
            this.txtTitle.BackColor = SystemColors.Control;
            this.txtTitle.BorderStyle = BorderStyle.None;
            this.txtTitle.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 24f, FontStyle.Bold);
            this.txtTitle.ForeColor = SystemColors.Window;
            this.txtTitle.Location = new Point(108, 139);
            this.txtTitle.Name = ResourceStrings.StringDecoder.Decode(3068);
            this.txtTitle.ReadOnly = true;
            this.txtTitle.ScrollBars = RichTextBoxScrollBars.None;
            this.txtTitle.Size = new Size(308, 53);
            this.txtTitle.TabIndex = 99;
            this.txtTitle.Text = ResourceStrings.StringDecoder.Decode(426);
            this.txtTitle.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // txtHeaderTitle
            // 
            this.txtHeaderTitle.Alignment = HorizontalAlignment.Left;
            this.txtHeaderTitle.AutoSize = true;
            this.txtHeaderTitle.BackColor = SystemColors.Control;
            this.txtHeaderTitle.BorderStyle = BorderStyle.None;
            this.txtHeaderTitle.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 7.5f);
            this.txtHeaderTitle.ForeColor = SystemColors.Window;
            this.txtHeaderTitle.Location = new Point(35, 12);
            this.txtHeaderTitle.Name = ResourceStrings.StringDecoder.Decode(1154);
            this.txtHeaderTitle.ReadOnly = true;
            this.txtHeaderTitle.ScrollBars = RichTextBoxScrollBars.None;
            this.txtHeaderTitle.Size = new Size(198, 16);
            this.txtHeaderTitle.TabIndex = 101;
            this.txtHeaderTitle.Text = ResourceStrings.StringDecoder.Decode(426);
            this.txtHeaderTitle.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // txtFooterLinkTop
            // 
            this.txtFooterLinkTop.Alignment = HorizontalAlignment.Left;
            this.txtFooterLinkTop.Anchor = AnchorStyles.Left;
            this.txtFooterLinkTop.AutoSize = true;
            this.txtFooterLinkTop.BorderStyle = BorderStyle.None;
            this.txtFooterLinkTop.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 7.5f);
            this.txtFooterLinkTop.ForeColor = Color.White;
            this.txtFooterLinkTop.Location = new Point(10, 376);
            this.txtFooterLinkTop.Name = ResourceStrings.StringDecoder.Decode(3102);
            this.txtFooterLinkTop.ReadOnly = true;
            this.txtFooterLinkTop.ScrollBars = RichTextBoxScrollBars.None;
            this.txtFooterLinkTop.Size = new Size(80, 14);
            this.txtFooterLinkTop.TabIndex = 21;
            this.txtFooterLinkTop.Text = ResourceStrings.StringDecoder.Decode(3138);
            this.txtFooterLinkTop.WordWrap = false;
            this.txtFooterLinkTop.TextChanged += new EventHandler(this.FitTextBoxToText);
            // 
            // txtFooterLinkBottom
            // 
            this.txtFooterLinkBottom.Alignment = HorizontalAlignment.Left;
            this.txtFooterLinkBottom.Anchor = AnchorStyles.Left;
            this.txtFooterLinkBottom.AutoSize = true;
            this.txtFooterLinkBottom.BorderStyle = BorderStyle.None;
            this.txtFooterLinkBottom.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 7.5f);
            this.txtFooterLinkBottom.ForeColor = SystemColors.Window;
            this.txtFooterLinkBottom.Location = new Point(10, 396);
            this.txtFooterLinkBottom.Name = ResourceStrings.StringDecoder.Decode(3170);
            this.txtFooterLinkBottom.ReadOnly = true;
            this.txtFooterLinkBottom.ScrollBars = RichTextBoxScrollBars.None;
            this.txtFooterLinkBottom.Size = new Size(42, 15);
            this.txtFooterLinkBottom.TabIndex = 20;
            this.txtFooterLinkBottom.Text = ResourceStrings.StringDecoder.Decode(3200);
            this.txtFooterLinkBottom.WordWrap = false;
            this.txtFooterLinkBottom.TextChanged += new EventHandler(this.FitTextBoxToText);
            // 
            // picBackground
            // 
            this.picBackground.BackColor = Color.Transparent;
            this.picBackground.BackgroundImageLayout = ImageLayout.Stretch;
            this.picBackground.Dock = DockStyle.Fill;
            this.picBackground.Image = Resources.BG;
            this.picBackground.Location = new Point(0, 0);
            this.picBackground.Margin = new Padding(0);
            this.picBackground.Name = ResourceStrings.StringDecoder.Decode(630);
            this.picBackground.Size = new Size(600, 420);
            this.picBackground.TabIndex = 6;
            this.picBackground.TabStop = false;
            this.picBackground.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // txtDescription
            // 
            this.txtDescription.Alignment = HorizontalAlignment.Left;
            this.txtDescription.Anchor = AnchorStyles.Left;
            this.txtDescription.AutoSize = true;
            this.txtDescription.BorderStyle = BorderStyle.None;
            this.txtDescription.CausesValidation = false;
            this.txtDescription.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 12f);
            this.txtDescription.ForeColor = SystemColors.Window;
            this.txtDescription.Location = new Point(170, 208);
            this.txtDescription.Name = ResourceStrings.StringDecoder.Decode(994);
            this.txtDescription.ReadOnly = true;
            this.txtDescription.ScrollBars = RichTextBoxScrollBars.None;
            this.txtDescription.Size = new Size(297, 88);
            this.txtDescription.TabIndex = 102;
            this.txtDescription.Text = ResourceStrings.StringDecoder.Decode(3212);
            this.txtDescription.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // pageIndicator
            // 
            this.pageIndicator.BackColor = Color.Transparent;
            this.pageIndicator.ForeColor = Color.Transparent;
            this.pageIndicator.Location = new Point(239, 0);
            this.pageIndicator.Name = ResourceStrings.StringDecoder.Decode(444);
            this.pageIndicator.Size = new Size(122, 32);
            this.pageIndicator.TabIndex = 200;
            // 
            // txtFooterRight
            // 
            this.txtFooterRight.Alignment = HorizontalAlignment.Right;
            this.txtFooterRight.Anchor = AnchorStyles.Right;
            this.txtFooterRight.AutoSize = true;
            this.txtFooterRight.BorderStyle = BorderStyle.None;
            this.txtFooterRight.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 7.5f);
            this.txtFooterRight.ForeColor = Color.White;
            this.txtFooterRight.Location = new Point(375, 376);
            this.txtFooterRight.Name = ResourceStrings.StringDecoder.Decode(3354);
            this.txtFooterRight.ReadOnly = true;
            this.txtFooterRight.ScrollBars = RichTextBoxScrollBars.None;
            this.txtFooterRight.Size = new Size(215, 14);
            this.txtFooterRight.TabIndex = 205;
            this.txtFooterRight.Text = ResourceStrings.StringDecoder.Decode(3384);
            this.txtFooterRight.WordWrap = false;
            // 
            // picDescriptionIcon
            // 
            this.picDescriptionIcon.Anchor = AnchorStyles.Top;
            this.picDescriptionIcon.BackColor = Color.Transparent;
            this.picDescriptionIcon.BackgroundImageLayout = ImageLayout.Center;
            this.picDescriptionIcon.Image = (Image)resources.GetObject(ResourceStrings.StringDecoder.Decode(3420));
            this.picDescriptionIcon.Location = new Point(108, 207);
            this.picDescriptionIcon.Name = ResourceStrings.StringDecoder.Decode(1284);
            this.picDescriptionIcon.Rounded = false;
            this.picDescriptionIcon.Size = new Size(46, 46);
            this.picDescriptionIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picDescriptionIcon.TabIndex = 103;
            this.picDescriptionIcon.TabStop = false;
            this.picDescriptionIcon.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // picHeaderLogo
            // 
            this.picHeaderLogo.Anchor = AnchorStyles.Top;
            this.picHeaderLogo.BackColor = Color.FromArgb(25, 27, 49);
            this.picHeaderLogo.BackgroundImageLayout = ImageLayout.Center;
            this.picHeaderLogo.Image = Resources.Logo;
            this.picHeaderLogo.Location = new Point(10, 10);
            this.picHeaderLogo.Name = ResourceStrings.StringDecoder.Decode(520);
            this.picHeaderLogo.Rounded = true;
            this.picHeaderLogo.Size = new Size(16, 16);
            this.picHeaderLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picHeaderLogo.TabIndex = 100;
            this.picHeaderLogo.TabStop = false;
            this.picHeaderLogo.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // picClose
            // 
            this.picClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picClose.BackColor = Color.Transparent;
            this.picClose.BackgroundImageLayout = ImageLayout.Center;
            this.picClose.Cursor = Cursors.Hand;
            this.picClose.Image = (Image)resources.GetObject(ResourceStrings.StringDecoder.Decode(562));
            this.picClose.Location = new Point(574, 10);
            this.picClose.Name = ResourceStrings.StringDecoder.Decode(592);
            this.picClose.Rounded = false;
            this.picClose.Size = new Size(16, 16);
            this.picClose.TabIndex = 22;
            this.picClose.TabStop = false;
            this.picClose.Click += new EventHandler(this.QuitButtonClick);
            // 
            // picProductLogo
            // 
            this.picProductLogo.Anchor = AnchorStyles.Top;
            this.picProductLogo.BackColor = Color.FromArgb(25, 27, 49);
            this.picProductLogo.BackgroundImageLayout = ImageLayout.Center;
            this.picProductLogo.Image = Resources.Logo;
            this.picProductLogo.Location = new Point(420, 93);
            this.picProductLogo.Name = ResourceStrings.StringDecoder.Decode(1312);
            this.picProductLogo.Rounded = true;
            this.picProductLogo.Size = new Size(90, 90);
            this.picProductLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picProductLogo.TabIndex = 18;
            this.picProductLogo.TabStop = false;
            this.picProductLogo.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Top;
            this.btnNext.BorderThickness = 0;
            this.btnNext.ColorLeft = Color.FromArgb(0, 182, 255);
            this.btnNext.ColorRight = Color.FromArgb(0, 88, 206);
            this.btnNext.Cursor = Cursors.Hand;
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnNext.ForeColor = SystemColors.ButtonFace;
            this.btnNext.Location = new Point(248, 313);
            this.btnNext.Margin = new Padding(0);
            this.btnNext.Name = ResourceStrings.StringDecoder.Decode(2884);
            this.btnNext.Radius = 10;
            this.btnNext.Size = new Size(104, 36);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = ResourceStrings.StringDecoder.Decode(2358);
            this.btnNext.TextUpperCase = false;
            this.btnNext.UseVisualStyleBackColor = false;
            // 
            // FrmWelcomePage
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.Black;
            this.BackgroundImage = Resources.BG;
            this.ClientSize = new Size(600, 420);
            this.Controls.Add(this.txtFooterRight);
            this.Controls.Add(this.pageIndicator);
            this.Controls.Add(this.picDescriptionIcon);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtHeaderTitle);
            this.Controls.Add(this.picHeaderLogo);
            this.Controls.Add(this.txtFooterLinkTop);
            this.Controls.Add(this.txtFooterLinkBottom);
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.picProductLogo);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.txtSubtitle);
            this.Controls.Add(this.picBackground);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = ResourceStrings.StringDecoder.Decode(3460);
            this.Text = ResourceStrings.StringDecoder.Decode(426);
            this.TopMost = true;
            this.MouseDown += new MouseEventHandler(this.BackgroundMouseDown);
            ((ISupportInitialize)this.picBackground).EndInit();
            ((ISupportInitialize)this.picDescriptionIcon).EndInit();
            ((ISupportInitialize)this.picHeaderLogo).EndInit();
            ((ISupportInitialize)this.picClose).EndInit();
            ((ISupportInitialize)this.picProductLogo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
