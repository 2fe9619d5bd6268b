using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace DotWrapper.Utils
{
    public static class Graphics
    {
        /// <summary>
        /// Builds a rounded rectangle inset by 2.75 units on every side. Corners are radius-wide
        /// arcs. For example, radius 10 gives r2 = 5, and the top edge runs from X+7.75 to
        /// X+Width-7.75.
        /// </summary>
        public static GraphicsPath GetRoundPath(RectangleF Rect, int radius)
        {
            float r2 = radius / 2f;
            float unit = 2.75f;

            GraphicsPath GraPath = new GraphicsPath();
            GraPath.AddArc(Rect.X + unit, Rect.Y + unit, radius, radius, 180, 90);
            GraPath.AddLine(Rect.X + r2 + unit, Rect.Y + unit, Rect.X + Rect.Width - r2 - unit, Rect.Y + unit);
            GraPath.AddArc(Rect.X + Rect.Width - radius - unit, Rect.Y + unit, radius, radius, 270, 90);
            GraPath.AddLine(Rect.X + Rect.Width - unit, Rect.Y + r2 + unit, Rect.X + Rect.Width - unit, Rect.Y + Rect.Height - r2 - unit);
            GraPath.AddArc(Rect.X + Rect.Width - radius - unit, Rect.Y + Rect.Height - radius - unit, radius, radius, 0, 90);
            GraPath.AddLine(Rect.X + Rect.Width - r2 - unit, Rect.Y + Rect.Height - unit, Rect.X + r2 + unit, Rect.Y + Rect.Height - unit);
            GraPath.AddArc(Rect.X + unit, Rect.Y + Rect.Height - radius - unit, radius, radius, 90, 90);
            GraPath.AddLine(Rect.X + unit, Rect.Y + Rect.Height - r2 - unit, Rect.X + unit, Rect.Y + r2 + unit);
            GraPath.CloseFigure();
            return GraPath;
        }


    }


    /// <summary>
    /// One selectable language: Text is the label shown, and Value is the resource folder name.
    /// </summary>
    public class LanguageViewModel
    {
        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        private string _value;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }



}
