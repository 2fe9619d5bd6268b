namespace ZenveNo
{
    partial class FrmFinishPage
    {
        private System.ComponentModel.IContainer components;

        private ZenveNo.UILayouts.UIComponents.CheckBoxEx launchCheckBox;
        private System.Windows.Forms.PictureBox backgroundPictureBox;
        private ZenveNo.UILayouts.UIComponents.PictureBoxEx successIconPictureBox;
        private ZenveNo.UILayouts.UIComponents.RichTextBoxEx successTextBox;
        private ZenveNo.UILayouts.UIComponents.RichTextBoxEx titleTextBox;
        private ZenveNo.UILayouts.UIComponents.PictureBoxEx smallLogoPictureBox;
        private ZenveNo.UILayouts.UIComponents.PictureBoxEx closePictureBox;
        private ZenveNo.UILayouts.UIComponents.PictureBoxEx logoPictureBox;
        private ZenveNo.UILayouts.UIComponents.ButtonEx finishButton;
        private ZenveNo.UILayouts.UIComponents.RichTextBoxEx headerTextBox;
        private ZenveNo.UILayouts.UIComponents.SimplePageIndicator pageIndicator;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFinishPage));
            this.successTextBox = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            this.titleTextBox = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            this.headerTextBox = new ZenveNo.UILayouts.UIComponents.RichTextBoxEx();
            this.backgroundPictureBox = new System.Windows.Forms.PictureBox();
            this.pageIndicator = new ZenveNo.UILayouts.UIComponents.SimplePageIndicator();
            this.successIconPictureBox = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.smallLogoPictureBox = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.closePictureBox = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.logoPictureBox = new ZenveNo.UILayouts.UIComponents.PictureBoxEx();
            this.finishButton = new ZenveNo.UILayouts.UIComponents.ButtonEx();
            this.launchCheckBox = new ZenveNo.UILayouts.UIComponents.CheckBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.successIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallLogoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // successTextBox
            // 
            this.successTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.successTextBox.AutoSize = true;
            this.successTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.successTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.successTextBox.Font = new System.Drawing.Font("Trebuchet MS", 12F);
            this.successTextBox.ForeColor = System.Drawing.SystemColors.Window;
            this.successTextBox.Location = new System.Drawing.Point(170, 208);
            this.successTextBox.Name = "successTextBox";
            this.successTextBox.ReadOnly = true;
            this.successTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.successTextBox.Size = new System.Drawing.Size(297, 84);
            this.successTextBox.TabIndex = 110;
            this.successTextBox.Text = "Installation was successful.\nYou can now access Lumora via desktop shortcut or " +
    "Windows Start Menu";
            this.successTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // titleTextBox
            // 
            this.titleTextBox.AutoSize = true;
            this.titleTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.titleTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.titleTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F);
            this.titleTextBox.ForeColor = System.Drawing.SystemColors.Window;
            this.titleTextBox.Location = new System.Drawing.Point(35, 12);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.ReadOnly = true;
            this.titleTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.titleTextBox.Size = new System.Drawing.Size(198, 16);
            this.titleTextBox.TabIndex = 109;
            this.titleTextBox.Text = "Lumora Browser";
            this.titleTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // headerTextBox
            // 
            this.headerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.headerTextBox.AutoSize = true;
            this.headerTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(209)))));
            this.headerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.headerTextBox.Font = new System.Drawing.Font("Trebuchet MS", 12F);
            this.headerTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(207)))), ((int)(((byte)(209)))));
            this.headerTextBox.Location = new System.Drawing.Point(108, 110);
            this.headerTextBox.Name = "headerTextBox";
            this.headerTextBox.ReadOnly = true;
            this.headerTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.headerTextBox.Size = new System.Drawing.Size(308, 73);
            this.headerTextBox.TabIndex = 107;
            this.headerTextBox.Text = "The Wizard has successfully installed Lumora on your computer.";
            this.headerTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // backgroundPictureBox
            // 
            this.backgroundPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backgroundPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPictureBox.Image = global::DotWrapper.Properties.Resources.BG;
            this.backgroundPictureBox.Location = new System.Drawing.Point(0, 0);
            this.backgroundPictureBox.Name = "backgroundPictureBox";
            this.backgroundPictureBox.Size = new System.Drawing.Size(600, 420);
            this.backgroundPictureBox.TabIndex = 11;
            this.backgroundPictureBox.TabStop = false;
            this.backgroundPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // pageIndicator
            // 
            this.pageIndicator.BackColor = System.Drawing.Color.Transparent;
            this.pageIndicator.Location = new System.Drawing.Point(239, 0);
            this.pageIndicator.Name = "pageIndicator";
            this.pageIndicator.Size = new System.Drawing.Size(122, 32);
            this.pageIndicator.TabIndex = 201;
            // 
            // successIconPictureBox
            // 
            this.successIconPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.successIconPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.successIconPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.successIconPictureBox.Image = global::DotWrapper.Properties.Resources.Success_Icon;
            this.successIconPictureBox.Location = new System.Drawing.Point(108, 207);
            this.successIconPictureBox.Name = "successIconPictureBox";
            this.successIconPictureBox.Size = new System.Drawing.Size(46, 46);
            this.successIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.successIconPictureBox.TabIndex = 111;
            this.successIconPictureBox.TabStop = false;
            this.successIconPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // smallLogoPictureBox
            // 
            this.smallLogoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.smallLogoPictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(27)))), ((int)(((byte)(49)))));
            this.smallLogoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.smallLogoPictureBox.Image = global::DotWrapper.Properties.Resources.Logo;
            this.smallLogoPictureBox.Location = new System.Drawing.Point(10, 10);
            this.smallLogoPictureBox.Name = "smallLogoPictureBox";
            this.smallLogoPictureBox.Size = new System.Drawing.Size(16, 16);
            this.smallLogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.smallLogoPictureBox.TabIndex = 108;
            this.smallLogoPictureBox.TabStop = false;
            this.smallLogoPictureBox.Rounded = true;
            this.smallLogoPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // closePictureBox
            // 
            this.closePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.closePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("closePictureBox.Image")));
            this.closePictureBox.Location = new System.Drawing.Point(574, 10);
            this.closePictureBox.Name = "closePictureBox";
            this.closePictureBox.Size = new System.Drawing.Size(16, 16);
            this.closePictureBox.TabIndex = 106;
            this.closePictureBox.TabStop = false;
            this.closePictureBox.Click += new System.EventHandler(this.QuitButtonClick);
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.logoPictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(27)))), ((int)(((byte)(49)))));
            this.logoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.logoPictureBox.Image = global::DotWrapper.Properties.Resources.Logo;
            this.logoPictureBox.Location = new System.Drawing.Point(420, 93);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(90, 90);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.TabIndex = 105;
            this.logoPictureBox.TabStop = false;
            this.logoPictureBox.Rounded = true;
            this.logoPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundMouseDown);
            // 
            // finishButton
            // 
            this.finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.finishButton.ColorLeft = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(182)))), ((int)(((byte)(255)))));
            this.finishButton.ColorRight = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(88)))), ((int)(((byte)(206)))));
            this.finishButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.finishButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.finishButton.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.finishButton.ForeColor = System.Drawing.SystemColors.ButtonFace;
            this.finishButton.Location = new System.Drawing.Point(248, 302);
            this.finishButton.Margin = new System.Windows.Forms.Padding(0);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(104, 36);
            this.finishButton.TabIndex = 104;
            this.finishButton.Text = "Finish";
            this.finishButton.UseVisualStyleBackColor = false;
            this.finishButton.Click += new System.EventHandler(this.FinishButtonClick);
            // 
            // launchCheckBox
            // 
            this.launchCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.launchCheckBox.AutoSize = true;
            this.launchCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.launchCheckBox.Checked = true;
            this.launchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.launchCheckBox.FlatAppearance.BorderSize = 0;
            this.launchCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.launchCheckBox.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.launchCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.launchCheckBox.ForeColor = System.Drawing.Color.White;
            this.launchCheckBox.Location = new System.Drawing.Point(204, 350);
            this.launchCheckBox.Name = "launchCheckBox";
            this.launchCheckBox.Size = new System.Drawing.Size(200, 21);
            this.launchCheckBox.TabIndex = 10;
            this.launchCheckBox.Text = "Please launch Lumora now.";
            this.launchCheckBox.UseVisualStyleBackColor = false;
            // 
            // FinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::DotWrapper.Properties.Resources.BG;
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.pageIndicator);
            this.Controls.Add(this.successIconPictureBox);
            this.Controls.Add(this.successTextBox);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.smallLogoPictureBox);
            this.Controls.Add(this.closePictureBox);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.finishButton);
            this.Controls.Add(this.headerTextBox);
            this.Controls.Add(this.launchCheckBox);
            this.Controls.Add(this.backgroundPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FinishPage";
            this.Text = "Finish Page";
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.successIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallLogoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
