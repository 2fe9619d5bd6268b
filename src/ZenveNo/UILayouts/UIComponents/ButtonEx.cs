using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// Button painted as a rounded shape filled with a left-to-right gradient, with its text
    /// centred on top.
    /// </summary>
    public class ButtonEx : Button
    {
        private Color _colorLeft = Color.White;
        private Color _colorRight = Color.White;
        private int _borderThickness;
        private int _radius = 10;
        private bool _textUpperCase;

        /// <summary>
        /// Gradient colour at the left edge.
        /// </summary>
        public Color ColorLeft
        {
            get { return _colorLeft; }
            set { _colorLeft = value; Invalidate(); }
        }

        /// <summary>
        /// Gradient colour at the right edge.
        /// </summary>
        public Color ColorRight
        {
            get { return _colorRight; }
            set { _colorRight = value; Invalidate(); }
        }

        /// <summary>
        /// Width of the outline drawn in ForeColor; 0 draws none.
        /// </summary>
        public int BorderThickness
        {
            get { return _borderThickness; }
            set { _borderThickness = value; Invalidate(); }
        }

        /// <summary>
        /// Corner size passed to <see cref="DotWrapper.Utils.Graphics.GetRoundPath"/>.
        /// </summary>
        public int Radius
        {
            get { return _radius; }
            set { _radius = value; UpdateRegion(); Invalidate(); }
        }

        /// <summary>
        /// Draws the text upper-cased; Text itself is left as set.
        /// </summary>
        public bool TextUpperCase
        {
            get { return _textUpperCase; }
            set { _textUpperCase = value; Invalidate(); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateRegion();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            // The region (see UpdateRegion) cuts the rounded corners; the gradient fills the rest.
            using (LinearGradientBrush fill = new LinearGradientBrush(bounds, _colorLeft, _colorRight, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(fill, bounds);
            }
            if (_borderThickness > 0)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (GraphicsPath path = global::DotWrapper.Utils.Graphics.GetRoundPath(bounds, _radius))
                using (Pen pen = new Pen(ForeColor, _borderThickness))
                {
                    e.Graphics.DrawPath(pen, path);
                }
            }
            string text = _textUpperCase ? Text.ToUpper() : Text;
            TextRenderer.DrawText(e.Graphics, text, Font, bounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        /// <summary>
        /// Clips the control to the round path so the corners show what lies behind it.
        /// </summary>
        private void UpdateRegion()
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            using (GraphicsPath path = global::DotWrapper.Utils.Graphics.GetRoundPath(ClientRectangle, _radius))
            {
                Region = new Region(path);
            }
        }
    }
}
