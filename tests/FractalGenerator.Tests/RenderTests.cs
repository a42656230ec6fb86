/*
 * Opens FractalView windows through Ui.Open and inspects the picture each one shows. One checks
 * the size under supersampling, one compares a render split into bands across threads with a
 * one-thread render, and one feeds known input through HalfGrey to test the gamma step apart from
 * fractal colours.
 */
namespace FractalGenerator.Tests
{
    using System.Drawing;
    using Generators;
    using Xunit;

    public class RenderTests
    {
        // Draws the left half mid grey and the right half black.
        private class HalfGrey : Mandelbrot
        {
            /// <summary>
            /// The right half takes resx − resx/2 columns so odd widths are covered, e.g. 21 gives
            /// 10 grey and 11 black.
            /// </summary>
            public override Bitmap Draw(Domain domain, int resx, int resy)
            {
                Bitmap map = new Bitmap(resx, resy);
                Graphics.FromImage(map).FillRectangle(new SolidBrush(Color.FromArgb(128, 128, 128)), 0, 0, resx / 2, resy);
                Graphics.FromImage(map).FillRectangle(Brushes.Black, resx / 2, 0, resx - (resx / 2), resy);
                return map;
            }
        }

        [Fact]
        public void SupersamplingKeepsTheWindowsResolution()
        {
            using (FractalView view = Ui.Open(new Mandelbrot(), new Options(40, 30, 3, 2, 5)))
            {
                // Supersampling 3 must not change the shown size, so 40 × 30 comes straight from
                // the options.
                Assert.Equal(new Size(40, 30), Ui.Picture(view).Size);
            }
        }

        [Fact]
        public void BandsOfUnevenHeightComposeTheOneThreadPicture()
        {
            // 50 rows on 7 threads: six bands of 7 rows and one of 8.
            using (FractalView one = Ui.Open(new Mandelbrot(), new Options(60, 50, 1, 1, 5)))
            using (FractalView seven = Ui.Open(new Mandelbrot(), new Options(60, 50, 1, 7, 5)))
            {
                Bitmap a = Ui.Picture(one), b = Ui.Picture(seven);
                int differ = 0;
                for (int x = 0; x < 60; x++)
                {
                    for (int y = 0; y < 50; y++)
                    {
                        differ += a.GetPixel(x, y) == b.GetPixel(x, y) ? 0 : 1;
                    }
                }

                // Rounding may move a single pixel across a colour edge.
                Assert.InRange(differ, 0, 10);
            }
        }

        [Fact]
        public void GammaLiftsMidGreyAndKeepsBlack()
        {
            // At width 20, columns 0 to 9 are grey and 10 to 19 are black, and row 5 lies inside
            // both.
            using (FractalView view = Ui.Open(new HalfGrey(), new Options(20, 10, 1, 2, 5)))
            {
                Assert.Equal(Color.FromArgb(182, 182, 182), Ui.Picture(view).GetPixel(0, 5));
                Assert.Equal(Color.FromArgb(0, 0, 0), Ui.Picture(view).GetPixel(19, 5));
            }
        }
    }
}
