/*
 * Builds a 600×320 offer panel whose controls are created in InitializeComponent, given the
 * configured description text color, then laid out by the supplied ControlsLayout. HandleChanges,
 * also callable as an event handler, resizes the background and moves the badge and disclaimer
 * against Parent, then sizes the description from the disclaimer. On load, an imageless logo is
 * removed and disposed; otherwise it is moved onto the background panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenveNo.Installation.Configuration;
using ZenveNo.UILayouts.ProductLayouts;
using ZenveNo.UILayouts.UIComponents;

namespace ZenveNo.UILayouts.ControlLayout.Templates;

public class ProductLayout6 : ProductControl
{
	private IContainer components;

	private Panel controlPanel;

	private PanelEx backgroundPanel;

	private RichTextBoxEx richDisclaimer;

	private RichTextBoxEx richDesc;

	private PictureBoxEx picLogo;

	private CheckBox chkAccept;

	private PictureBoxEx picOfferImage;

	private RadioButton radioAccept;

	private RadioButton radioDecline;

	private RichTextBoxEx richOptional;

	private Panel panelOverlay;

	private RichTextBoxEx richOffer;

	private PictureBoxEx picOfferBadge;

	[DllImport("user32.dll")]
	public static extern long ShowCaret(IntPtr hwnd);

	[DllImport("user32.dll")]
	public static extern long HideCaret(IntPtr hwnd);

	public ProductLayout6(ControlsLayout controlsLayout)
	{
		InitializeComponent();
		Color colorValue = ConfigParser.GetConfig().GetColorValue("descriptionTextColor");
		richDisclaimer.ForeColor = colorValue;
		richDesc.ForeColor = colorValue;
		richOffer.ForeColor = colorValue;
		// SetLayout must run after InitializeComponent so that the child controls it receives
		// already exist.
		controlsLayout.SetLayout(controlPanel.Controls);
		Dock = DockStyle.Fill;
	}

	public override void HandleChanges()
	{
		ProductLayoutUtils.ResizeBackground(Parent, backgroundPanel, richDisclaimer);
		ProductLayoutUtils.MoveOptionalBadge(Parent, picOfferBadge);
		ProductLayoutUtils.MoveDisclaimer(Parent, richDisclaimer);
		// Height becomes the disclaimer's top Y (258 at design size), and width becomes half of
		// Parent's width, e.g. 300 for a 600-wide parent.
		richDesc.Height = richDisclaimer.Location.Y;
		richDesc.Width = Parent.Width / 2;
	}

	public override void HandleChanges(object sender, EventArgs e)
	{
		HandleChanges();
	}

	private void ProductLayout6_Load(object sender, EventArgs e)
	{
		richDisclaimer.Focus();
		if (picLogo.Image == null)
		{
			// After removal and disposal, picLogo must not be used again.
			controlPanel.Controls.Remove(picLogo);
			picLogo.Dispose();
		}
		else
		{
			picLogo.BackColor = Color.Transparent;
			picLogo.Parent = backgroundPanel;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		controlPanel = new Panel();
		picOfferBadge = new PictureBoxEx();
		picLogo = new PictureBoxEx();
		richOffer = new RichTextBoxEx();
		richDesc = new RichTextBoxEx();
		richDisclaimer = new RichTextBoxEx();
		backgroundPanel = new PanelEx();
		radioAccept = new RadioButton();
		radioDecline = new RadioButton();
		richOptional = new RichTextBoxEx();
		picOfferImage = new PictureBoxEx();
		chkAccept = new CheckBox();
		panelOverlay = new Panel();
		controlPanel.SuspendLayout();
		((ISupportInitialize)picOfferBadge).BeginInit();
		((ISupportInitialize)picLogo).BeginInit();
		((ISupportInitialize)picOfferImage).BeginInit();
		SuspendLayout();
		controlPanel.BackColor = Color.Transparent;
		controlPanel.Controls.Add(richDisclaimer);
		controlPanel.Controls.Add(picOfferBadge);
		controlPanel.Controls.Add(picLogo);
		controlPanel.Controls.Add(richOffer);
		controlPanel.Controls.Add(richDesc);
		controlPanel.Controls.Add(backgroundPanel);
		controlPanel.Controls.Add(radioAccept);
		controlPanel.Controls.Add(radioDecline);
		controlPanel.Controls.Add(richOptional);
		controlPanel.Controls.Add(picOfferImage);
		controlPanel.Controls.Add(chkAccept);
		controlPanel.Controls.Add(panelOverlay);
		controlPanel.Dock = DockStyle.Fill;
		controlPanel.Location = new Point(0, 0);
		controlPanel.Name = ResourceStrings.StringDecoder.Decode(1920);
		controlPanel.Size = new Size(600, 320);
		controlPanel.TabIndex = 11;
		picOfferBadge.Anchor = AnchorStyles.None;
		picOfferBadge.BackColor = Color.Transparent;
		picOfferBadge.Location = new Point(380, 0);
		picOfferBadge.Margin = new Padding(3, 0, 3, 3);
		picOfferBadge.Name = ResourceStrings.StringDecoder.Decode(1942);
		picOfferBadge.Size = new Size(220, 21);
		picOfferBadge.SizeMode = PictureBoxSizeMode.CenterImage;
		picOfferBadge.TabIndex = 29;
		picOfferBadge.TabStop = false;
		picLogo.Location = new Point(16, 20);
		picLogo.Margin = new Padding(3, 0, 3, 3);
		picLogo.Name = ResourceStrings.StringDecoder.Decode(6520);
		picLogo.Size = new Size(38, 35);
		picLogo.TabIndex = 14;
		picLogo.TabStop = false;
		richOffer.Alignment = HorizontalAlignment.Left;
		richOffer.BorderStyle = BorderStyle.None;
		richOffer.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 10f);
		richOffer.ForeColor = Color.White;
		richOffer.LineSpacing = 260;
		richOffer.Location = new Point(59, 27);
		richOffer.Name = ResourceStrings.StringDecoder.Decode(332);
		richOffer.ReadOnly = true;
		richOffer.ScrollBars = RichTextBoxScrollBars.None;
		richOffer.Size = new Size(150, 30);
		richOffer.TabIndex = 25;
		richOffer.Text = "";
		richDesc.Alignment = HorizontalAlignment.Left;
		richDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		richDesc.BorderStyle = BorderStyle.None;
		richDesc.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 10.2f, FontStyle.Regular, GraphicsUnit.Point, 0);
		richDesc.ForeColor = Color.White;
		richDesc.LineSpacing = 260;
		richDesc.Location = new Point(20, 69);
		richDesc.Margin = new Padding(10, 3, 10, 3);
		richDesc.Name = ResourceStrings.StringDecoder.Decode(230);
		richDesc.ReadOnly = true;
		richDesc.ScrollBars = RichTextBoxScrollBars.None;
		richDesc.Size = new Size(298, 187);
		richDesc.TabIndex = 12;
		richDesc.Text = "";
		richDisclaimer.Alignment = HorizontalAlignment.Left;
		richDisclaimer.BackColor = Color.White;
		richDisclaimer.BorderStyle = BorderStyle.None;
		richDisclaimer.Cursor = Cursors.Arrow;
		richDisclaimer.Dock = DockStyle.Bottom;
		richDisclaimer.Font = new Font(ResourceStrings.StringDecoder.Decode(6432), 8f);
		richDisclaimer.ForeColor = Color.White;
		richDisclaimer.LineSpacing = 210;
		richDisclaimer.Location = new Point(10, 258);
		richDisclaimer.Name = ResourceStrings.StringDecoder.Decode(6446);
		richDisclaimer.Padding = 2;
		richDisclaimer.ReadOnly = true;
		richDisclaimer.ScrollBars = RichTextBoxScrollBars.None;
		richDisclaimer.Size = new Size(600, 62);
		richDisclaimer.TabIndex = 11;
		richDisclaimer.Text = "";
		backgroundPanel.BackgroundImageLayout = ImageLayout.Zoom;
		backgroundPanel.Dock = DockStyle.Top;
		backgroundPanel.Location = new Point(0, 0);
		backgroundPanel.Margin = new Padding(0);
		backgroundPanel.Name = ResourceStrings.StringDecoder.Decode(630);
		backgroundPanel.Size = new Size(600, 260);
		backgroundPanel.TabIndex = 9;
		radioAccept.AutoSize = true;
		radioAccept.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 9.25f, FontStyle.Bold);
		radioAccept.Location = new Point(150, 202);
		radioAccept.Name = ResourceStrings.StringDecoder.Decode(5688);
		radioAccept.Size = new Size(107, 20);
		radioAccept.TabIndex = 23;
		radioAccept.TabStop = true;
		radioAccept.Text = ResourceStrings.StringDecoder.Decode(6540);
		radioAccept.UseVisualStyleBackColor = true;
		radioAccept.Visible = false;
		radioDecline.AutoSize = true;
		radioDecline.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 9.25f, FontStyle.Bold);
		radioDecline.Location = new Point(275, 202);
		radioDecline.Name = ResourceStrings.StringDecoder.Decode(5714);
		radioDecline.Size = new Size(107, 20);
		radioDecline.TabIndex = 22;
		radioDecline.TabStop = true;
		radioDecline.Text = ResourceStrings.StringDecoder.Decode(6568);
		radioDecline.UseVisualStyleBackColor = true;
		radioDecline.Visible = false;
		richOptional.Alignment = HorizontalAlignment.Left;
		richOptional.BorderStyle = BorderStyle.None;
		richOptional.Font = new Font(ResourceStrings.StringDecoder.Decode(216), 8f, FontStyle.Bold);
		richOptional.LineSpacing = 300;
		richOptional.Location = new Point(114, 214);
		richOptional.Name = ResourceStrings.StringDecoder.Decode(5740);
		richOptional.ReadOnly = true;
		richOptional.ScrollBars = RichTextBoxScrollBars.None;
		richOptional.Size = new Size(386, 38);
		richOptional.TabIndex = 21;
		richOptional.Text = "";
		richOptional.Visible = false;
		picOfferImage.Location = new Point(46, 197);
		picOfferImage.Name = ResourceStrings.StringDecoder.Decode(5764);
		picOfferImage.Size = new Size(469, 43);
		picOfferImage.TabIndex = 18;
		picOfferImage.TabStop = false;
		picOfferImage.Visible = false;
		chkAccept.AutoSize = true;
		chkAccept.Location = new Point(13, 210);
		chkAccept.Name = ResourceStrings.StringDecoder.Decode(5668);
		chkAccept.Size = new Size(80, 17);
		chkAccept.TabIndex = 15;
		chkAccept.Text = ResourceStrings.StringDecoder.Decode(6596);
		chkAccept.UseVisualStyleBackColor = true;
		chkAccept.Visible = false;
		panelOverlay.Location = new Point(0, 0);
		panelOverlay.Name = ResourceStrings.StringDecoder.Decode(5790);
		panelOverlay.Size = new Size(560, 260);
		panelOverlay.TabIndex = 24;
		panelOverlay.Visible = false;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.Transparent;
		Controls.Add(controlPanel);
		ForeColor = Color.White;
		Name = ResourceStrings.StringDecoder.Decode(6682);
		Size = new Size(600, 320);
		Load += ProductLayout6_Load;
		controlPanel.ResumeLayout(false);
		controlPanel.PerformLayout();
		((ISupportInitialize)picOfferBadge).EndInit();
		((ISupportInitialize)picLogo).EndInit();
		((ISupportInitialize)picOfferImage).EndInit();
		ResumeLayout(false);
	}
}
