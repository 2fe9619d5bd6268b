using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.ProductLayouts
{
    /// <summary>
    /// Geometry of a product layout inside its host (parent) control.
    /// </summary>
    public static class ProductLayoutUtils
    {
        /// <summary>
        /// The background fills the host's width above the disclaimer.
        /// </summary>
        public static void ResizeBackground(Control parent, Control background, Control disclaimer)
        {
            background.Bounds = new Rectangle(0, 0, parent.Width, parent.Height - disclaimer.Height);
        }

        /// <summary>
        /// The badge sits at the host's top-right corner.
        /// </summary>
        public static void MoveOptionalBadge(Control parent, Control badge)
        {
            badge.Location = new Point(parent.Width - badge.Width, 0);
        }

        /// <summary>
        /// The disclaimer sits at the host's bottom with its full width.
        /// </summary>
        public static void MoveDisclaimer(Control parent, Control disclaimer)
        {
            disclaimer.Bounds = new Rectangle(0, parent.Height - disclaimer.Height, parent.Width, disclaimer.Height);
        }
    }
}
