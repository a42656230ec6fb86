// Forms share one display and one message loop: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FractalGenerator.Tests
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Generators;

    // Reaches the forms' private controls the way a user would: by their own events and buttons.
    internal static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static Bitmap Picture(FractalView view)
        {
            return (Bitmap)Get<PictureBox>(view, "pbxImage").Image;
        }

        public static string Status(FractalView view, string label)
        {
            return Get<ToolStripStatusLabel>(view, label).Text;
        }

        public static void Click(FractalView view, string button)
        {
            Get<ToolStripButton>(view, button).PerformClick();
        }

        public static FractalView Open(IGenerator generator, Options options)
        {
            FractalView view = new FractalView(generator.GetName(), generator, options);
            view.Show();
            return view;
        }

        // Raises the PictureBox's own mouse events, e.g. "OnMouseDown", at (x, y).
        public static void Mouse(FractalView view, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<PictureBox>(view, "pbxImage"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        // Acts on the first other form that opens while a modal call runs.
        public static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }
    }
}
