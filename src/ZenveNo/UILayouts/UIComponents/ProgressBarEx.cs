using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// Flat progress bar: BackColor everywhere, and the first Value percent of the width filled
    /// with a gradient from ColorLeft to ColorRight.
    /// </summary>
    public class ProgressBarEx : Control
    {
        private Color _colorLeft = Color.White;
        private Color _colorRight = Color.White;
        private int _value;

        public ProgressBarEx()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Gradient colour at the left end of the filled part.
        /// </summary>
        public Color ColorLeft
        {
            get { return _colorLeft; }
            set { _colorLeft = value; Invalidate(); }
        }

        /// <summary>
        /// Gradient colour at the right end of the filled part.
        /// </summary>
        public Color ColorRight
        {
            get { return _colorRight; }
            set { _colorRight = value; Invalidate(); }
        }

        /// <summary>
        /// Percentage done, 0 to 100; values outside are clamped.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set { _value = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        /// <summary>
        /// Width in pixels of the filled part of a bar <paramref name="width"/> pixels wide.
        /// </summary>
        internal static int FillWidth(int width, int value)
        {
            return width * value / 100;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int fill = FillWidth(ClientSize.Width, _value);
            if (fill <= 0 || ClientSize.Height <= 0)
            {
                return;
            }
            Rectangle bar = new Rectangle(0, 0, fill, ClientSize.Height);
            using (LinearGradientBrush brush = new LinearGradientBrush(bar, _colorLeft, _colorRight, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, bar);
            }
        }
    }
}
