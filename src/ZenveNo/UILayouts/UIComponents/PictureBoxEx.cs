using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// PictureBox that can be clipped to the ellipse inside its bounds (a circle when square).
    /// </summary>
    public class PictureBoxEx : PictureBox
    {
        private bool _rounded;

        /// <summary>
        /// True clips the control to its ellipse; false shows the whole rectangle.
        /// </summary>
        public bool Rounded
        {
            get { return _rounded; }
            set { _rounded = value; UpdateRegion(); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateRegion();
        }

        private void UpdateRegion()
        {
            if (!_rounded)
            {
                Region = null;
                return;
            }
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(ClientRectangle);
                Region = new Region(path);
            }
        }
    }
}
