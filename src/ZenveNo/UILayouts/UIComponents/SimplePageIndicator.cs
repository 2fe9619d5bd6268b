using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// Row of dots, one per wizard page, centred in the control; the current page's dot takes
    /// the active colour.
    /// </summary>
    public class SimplePageIndicator : Control
    {
        private const int DOT_SIZE = 8;
        private const int DOT_GAP = 8;

        private int _count;
        private int _index;
        private Color _inactive;
        private Color _active;

        public SimplePageIndicator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Shows <paramref name="count"/> dots with the one at the zero-based
        /// <paramref name="index"/> in <paramref name="active"/> and the rest in <paramref name="inactive"/>.
        /// </summary>
        public void SetCount(int count, int index, Color inactive, Color active)
        {
            _count = count;
            _index = index;
            _inactive = inactive;
            _active = active;
            Invalidate();
        }

        /// <summary>
        /// Bounds of dot <paramref name="i"/> of <paramref name="count"/> in a control of <paramref name="size"/>.
        /// </summary>
        internal static Rectangle DotBounds(Size size, int count, int i)
        {
            int rowWidth = count * DOT_SIZE + (count - 1) * DOT_GAP;
            int left = (size.Width - rowWidth) / 2;
            return new Rectangle(left + i * (DOT_SIZE + DOT_GAP), (size.Height - DOT_SIZE) / 2, DOT_SIZE, DOT_SIZE);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < _count; i++)
            {
                using (SolidBrush brush = new SolidBrush(i == _index ? _active : _inactive))
                {
                    e.Graphics.FillEllipse(brush, DotBounds(ClientSize, _count, i));
                }
            }
        }
    }
}
