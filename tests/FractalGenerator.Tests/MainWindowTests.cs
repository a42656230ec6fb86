/*
 * Drives the main window only through its menus. Menu returns the drop-down of a top-level item
 * found by name, and OpenLast clicks the seventh generator entry and takes the active MDI child.
 * Dialogs are modal, so each test arms Ui.WhenShown before the click that opens one, and its timer
 * then acts on the dialog while that click is still running.
 */
namespace FractalGenerator.Tests
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class MainWindowTests
    {
        private static ToolStripItemCollection Menu(FractalGenerator main, string name)
        {
            return ((ToolStripMenuItem)main.MainMenuStrip.Items[name]).DropDownItems;
        }

        private static FractalView OpenLast(FractalGenerator main)
        {
            // Index 6 is the last of the seven entries, the bifurcation diagram.
            Menu(main, "generatorsMenuItem")[6].PerformClick();
            return (FractalView)main.ActiveMdiChild;
        }

        [Fact]
        public void GeneratorsMenuOpensAWindowPerGenerator()
        {
            using (FractalGenerator main = new FractalGenerator())
            {
                main.Show();
                ToolStripItemCollection items = Menu(main, "generatorsMenuItem");

                Assert.Equal(
                    new[] { "Mandelbrot", "Mandelbrot ET", "Mandelbrot B/W", "Julia ET", "Newton 3", "Newton 3 B/W", "Biforcation Diagram" },
                    items.Cast<ToolStripItem>().Select(i => i.Text));
                items[3].PerformClick();
                FractalView child = (FractalView)Assert.Single(main.MdiChildren);
                Assert.Equal("Julia ET", child.Text);
                // 400 × 400 is the default resolution, the same width the dialog shows below.
                Assert.Equal(new Size(400, 400), Ui.Picture(child).Size);
            }
        }

        [Fact]
        public void PreferencesTakeEffectOnOkForLaterWindowsOnly()
        {
            using (FractalGenerator main = new FractalGenerator())
            {
                main.Show();
                FractalView before = OpenLast(main);
                ToolStripItem preferences = Menu(main, "optionsToolStripMenuItem")["preferencesToolStripMenuItem"];

                Ui.WhenShown(f => f is OptionsDialog, d =>
                {
                    Assert.Equal("400", d.Controls["nudXRes"].Text);
                    // 0 is under the Minimum of 1, so the field clamps it and the next window
                    // comes out 1 wide.
                    d.Controls["nudXRes"].Text = "0";
                    d.Controls["nudYRes"].Text = "90";
                    ((Button)d.Controls["btnOk"]).PerformClick();
                });
                preferences.PerformClick();
                Assert.Equal(new Size(1, 90), Ui.Picture(OpenLast(main)).Size);
                // Options reach a window when it opens, so one already open keeps its size.
                Assert.Equal(new Size(400, 400), Ui.Picture(before).Size);

                Ui.WhenShown(f => f is OptionsDialog, d =>
                {
                    d.Controls["nudYRes"].Text = "50";
                    ((Button)d.Controls["btnCancel"]).PerformClick();
                });
                // Cancel drops the edited height of 50, so the next window is still 90 tall.
                preferences.PerformClick();
                Assert.Equal(new Size(1, 90), Ui.Picture(OpenLast(main)).Size);
            }
        }

        [Fact]
        public void AboutShowsABox()
        {
            using (FractalGenerator main = new FractalGenerator())
            {
                main.Show();
                string shown = null;
                // Any form other than the main one counts as the box.
                Ui.WhenShown(f => f != main, box =>
                {
                    shown = box.Text;
                    // Closing it ends the modal call, which lets PerformClick below return.
                    box.Close();
                });
                Menu(main, "infoToolStripMenuItem")["aboutToolStripMenuItem"].PerformClick();
                Assert.Equal("About", shown);
            }
        }
    }
}
