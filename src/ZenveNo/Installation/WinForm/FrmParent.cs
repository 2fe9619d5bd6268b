using System.Drawing;
using System.Windows.Forms;
using ZenveNo.Installation.Configuration;

namespace ZenveNo.Installation.WinForm
{
    /// <summary>
    /// The borderless main window. It hosts one page at a time in its content panel.
    /// </summary>
    public class FrmParent : Form
    {
        public Panel pnlContent;

        public FrmParent()
        {
            pnlContent = new Panel();
            SuspendLayout();
            pnlContent.Dock = DockStyle.Fill;
            pnlContent.Margin = new Padding(0);
            Controls.Add(pnlContent);
            // Scaled by font like the pages, so that they fit it where the default font differs.
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(600, 420);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Text = ConfigParser.GetConfig().GetStringValue(ConfigConsts.PRODUCT_TITLE, "");
            ResumeLayout(false);
        }
    }
}
