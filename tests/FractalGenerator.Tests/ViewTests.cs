/*
 * Tests a FractalView through Ui. Drag raises a press, two moves and a release on the picture box,
 * tsbZoom then renders the selection, and tsbPrev and tsbNext browse the pictures. The tsslDomain
 * and tsslIndex labels report the domain and the history position. A fresh view shows X = −2, Y =
 * 1.5, W = H = 3, as the click case shows.
 */
namespace FractalGenerator.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Generators;
    using Xunit;

    public class ViewTests
    {
        // Presses at the first point, moves through the middle and releases at the last.
        private static void Drag(FractalView view, int x0, int y0, int x1, int y1)
        {
            Ui.Mouse(view, "OnMouseDown", x0, y0);
            Ui.Mouse(view, "OnMouseMove", (x0 + x1) / 2, (y0 + y1) / 2);
            Ui.Mouse(view, "OnMouseMove", x1, y1);
            Ui.Mouse(view, "OnMouseUp", x1, y1);
        }

        [Fact]
        public void ZoomRendersTheDraggedRectangleWhicheverWayItIsDragged()
        {
            Options options = new Options(80, 60, 1, 2, 5);
            using (FractalView down = Ui.Open(new Mandelbrot(), options))
            using (FractalView up = Ui.Open(new Mandelbrot(), options))
            using (FractalView click = Ui.Open(new Mandelbrot(), options))
            {
                // From (10, 20), 30 px wide: X = -2 + 3/80*10, Y = 1.5 - 3/60*20, W = H = 3*30/80.
                Drag(down, 10, 20, 40, 40);
                Ui.Click(down, "tsbZoom");
                // Dragged the other way, from (40, 40) back to (10, 20), it must select the same
                // rectangle.
                Drag(up, 40, 40, 10, 20);
                Ui.Click(up, "tsbZoom");
                // A press and release at one point with no movement must leave the first domain
                // and add no picture.
                Drag(click, 10, 20, 10, 20);
                Ui.Click(click, "tsbZoom");

                // H equals W although the drag spans 20 rows, so the selection's height follows
                // its width here.
                Assert.Equal("Domain: X=-1.625, Y=0.500, W=1.125, H=1.125", Ui.Status(down, "tsslDomain"));
                Assert.Equal(Ui.Status(down, "tsslDomain"), Ui.Status(up, "tsslDomain"));
                Assert.Equal("Domain: X=-2.000, Y=1.500, W=3.000, H=3.000", Ui.Status(click, "tsslDomain"));
                Assert.Equal("Image 1/1", Ui.Status(click, "tsslIndex"));
            }
        }

        [Fact]
        public void PrevAndNextBrowseABoundedHistory()
        {
            // The last option, 2, caps the history at two pictures.
            using (FractalView view = Ui.Open(new Mandelbrot(), new Options(40, 30, 1, 1, 2)))
            {
                Bitmap first = Ui.Picture(view);
                Drag(view, 0, 0, 20, 15);
                Ui.Click(view, "tsbZoom");
                Bitmap second = Ui.Picture(view);

                Ui.Click(view, "tsbPrev");
                Assert.Equal("Image 1/2", Ui.Status(view, "tsslIndex"));
                // Same object, not a redraw: Prev shows the stored Bitmap.
                Assert.Same(first, Ui.Picture(view));

                // An older picture takes no selection, so Zoom draws nothing.
                Drag(view, 0, 0, 20, 15);
                Ui.Click(view, "tsbZoom");
                Assert.Same(first, Ui.Picture(view));

                Ui.Click(view, "tsbNext");
                Assert.Equal("Image 2/2", Ui.Status(view, "tsslIndex"));
                Assert.Same(second, Ui.Picture(view));

                // A third picture drops the first.
                Drag(view, 0, 0, 20, 15);
                Ui.Click(view, "tsbZoom");
                // The second Prev finds nothing older and stays at 1/2, showing the second
                // picture, because the first was dropped.
                Ui.Click(view, "tsbPrev");
                Ui.Click(view, "tsbPrev");
                Assert.Equal("Image 1/2", Ui.Status(view, "tsslIndex"));
                Assert.Same(second, Ui.Picture(view));
            }
        }

        [Fact]
        public void SaveWritesTheShownPictureAsJpeg()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            using (FractalView view = Ui.Open(new Mandelbrot(), new Options(40, 30, 1, 1, 5)))
            {
                // Mono's SaveFileDialog is a managed form: type the name and press Save.
                Ui.WhenShown(f => f.Text == "Save As", dialog =>
                {
                    dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                // Blocks in the modal dialog until the WhenShown action presses Save.
                Ui.Click(view, "tsbSave");
            }

            using (Image saved = Image.FromFile(file))
            {
                // RawFormat checks the encoding actually written, not just the .jpg name.
                Assert.Equal(ImageFormat.Jpeg, saved.RawFormat);
                Assert.Equal(new Size(40, 30), saved.Size);
            }

            // Deleted only after the using block, as Image.FromFile keeps the file open until the
            // image is disposed.
            File.Delete(file);
        }
    }
}
