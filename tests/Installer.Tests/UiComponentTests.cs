/*
 * Checks the custom page controls by rendering them into bitmaps and sampling single pixels. This
 * covers the progress bar's filled share, the page indicator's active dot and the rounded
 * picture's clipping region.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZenveNo.UILayouts.UIComponents;

namespace Installer.Tests
{
    /// <summary>The drawn components of the pages.</summary>
    public class UiComponentTests
    {
        /// <summary>
        /// Draws the control at its current size, so sampled coordinates line up with the control's
        /// own coordinates.
        /// </summary>
        private static Bitmap Render(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        [Fact]
        public void ProgressBar_FillsItsValueShareOfTheWidth()
        {
            var bar = new ProgressBarEx { Size = new Size(200, 10), BackColor = Color.Black, ColorLeft = Color.Red, ColorRight = Color.Red, Value = 40 };
            // Value acts as a percentage: 40 of a 200-pixel width gives 80 filled pixels. So x=75
            // lies in the red fill and x=85 in the black background.
            Assert.Equal(80, ProgressBarEx.FillWidth(200, bar.Value));
            using (var image = Render(bar))
            {
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(75, 5).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), image.GetPixel(85, 5).ToArgb());
            }
            bar.Value = 150;
            // Values above 100 are clamped to 100.
            Assert.Equal(100, bar.Value);
        }

        [Fact]
        public void PageIndicator_DrawsCurrentPageInActiveColour()
        {
            var indicator = new SimplePageIndicator { Size = new Size(122, 32), BackColor = Color.White };
            // Four dots with dot 2 current. Sampling each dot's centre keeps the check away from
            // its drawn edge.
            indicator.SetCount(4, 2, Color.Gray, Color.Blue);
            using (var image = Render(indicator))
            {
                foreach (int i in new[] { 1, 2 })
                {
                    var dot = SimplePageIndicator.DotBounds(indicator.Size, 4, i);
                    var centre = image.GetPixel(dot.X + dot.Width / 2, dot.Y + dot.Height / 2);
                    Assert.Equal((i == 2 ? Color.Blue : Color.Gray).ToArgb(), centre.ToArgb());
                }
            }
        }

        [Fact]
        public void RoundedPicture_ClipsToItsEllipse()
        {
            var picture = new PictureBoxEx { Size = new Size(20, 20), Rounded = true };
            // Rounded clips to the ellipse inscribed in the 20x20 box: the centre is inside and
            // the corner point (1,1) outside. Turning Rounded off removes the region entirely.
            Assert.True(picture.Region.IsVisible(10, 10));
            Assert.False(picture.Region.IsVisible(1, 1));
            picture.Rounded = false;
            Assert.Null(picture.Region);
        }
    }
}
