// Placeholders for the product's artwork: every image here is blank, drawn in code at the size
// the pages use. Replace them with the real images when the artwork is available.
using System.Drawing;

namespace DotWrapper.Properties
{
    /// <summary>
    /// Images the pages show. Each read returns a new image, as a designer resource class does.
    /// </summary>
    public static class Resources
    {
        /// <summary>Page background, 600x420, dark fill.</summary>
        public static Image BG
        {
            get { return Blank(600, 420, Color.FromArgb(23, 26, 38)); }
        }

        /// <summary>Product logo, 90x90.</summary>
        public static Image Logo
        {
            get { return Blank(90, 90, Color.Transparent); }
        }

        /// <summary>Configuration error icon, 46x46.</summary>
        public static Image Error_Gears
        {
            get { return Blank(46, 46, Color.Transparent); }
        }

        /// <summary>Finish page success icon, 46x46.</summary>
        public static Image Success_Icon
        {
            get { return Blank(46, 46, Color.Transparent); }
        }

        /// <summary>Close icon, 16x16.</summary>
        public static Image Close_Icon
        {
            get { return Blank(16, 16, Color.Transparent); }
        }

        private static Image Blank(int width, int height, Color fill)
        {
            Bitmap image = new Bitmap(width, height);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image))
            {
                graphics.Clear(fill);
            }
            return image;
        }
    }
}
