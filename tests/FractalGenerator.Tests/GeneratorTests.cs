/*
 * Samples single pixels from generators and compares them with fixed colours, and the bifurcation
 * case renders a 1×100 column instead.
 */
namespace FractalGenerator.Tests
{
    using System.Drawing;
    using Generators;
    using Xunit;

    public class GeneratorTests
    {
        // One pixel at (x, y): Draw maps column 0 and row 0 onto the domain's top-left corner.
        private static Color At(IGenerator generator, double x, double y)
        {
            return generator.Draw(new Domain(x, y, 1, 1), 1, 1).GetPixel(0, 0);
        }

        private static void Same(Color expected, Color actual)
        {
            // Compares packed ARGB because Color equality also weighs whether a colour is named,
            // so Color.Black would not equal FromArgb(0, 0, 0).
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        [Fact]
        public void MandelbrotFamilyBlacksTheSetAndShadesEscapesByItsOwnRule()
        {
            // 0.26 escapes after 29 iterations.
            Same(Color.Black, At(new Mandelbrot(), 0, 0));
            Same(Color.FromArgb(0, 114, 255), At(new Mandelbrot(), 0.26, 0));
            // The escape-time and black-and-white variants must agree on the set but shade the
            // same escape differently.
            Same(Color.Black, At(new MandelbrotEscapeTime(), 0, 0));
            Same(Color.FromArgb(203, 182, 58), At(new MandelbrotEscapeTime(), 0.26, 0));
            Same(Color.Black, At(new MandelbrotBW(), 0, 0));
            Same(Color.FromArgb(36, 36, 36), At(new MandelbrotBW(), 0.26, 0));
        }

        [Fact]
        public void JuliaBlacksBoundedStartsAndBandsEscapes()
        {
            // 1 + 0.5i escapes after 5 iterations.
            Same(Color.Black, At(new JuliaEscapeTime(), 0, 0));
            Same(Color.FromArgb(35, 70, 10), At(new JuliaEscapeTime(), 1, 0.5));
        }

        [Fact]
        public void NewtonColoursEachRootsBasinAndMarksTheOrigin()
        {
            // Each start converges in 2 steps: 2/50*255 = 10.
            Same(Color.FromArgb(10, 0, 0), At(new Newton3(), 1.1, 0));
            // This start is near −0.5 + 0.866i, a cube root of 1 like 1 itself, so its basin shows
            // in green, and the conjugate start below shows in blue.
            Same(Color.FromArgb(0, 10, 0), At(new Newton3(), -0.5, 0.9));
            Same(Color.FromArgb(0, 0, 10), At(new Newton3(), -0.5, -0.9));
            // The origin is marked black here but white by the B/W variant.
            Same(Color.Black, At(new Newton3(), 0, 0));
            Same(Color.FromArgb(255, 255, 255), At(new Newton3BW(), 0, 0));
        }

        [Fact]
        public void BifurcationBelowThreeShowsTheOneFixedPoint()
        {
            // r = 2.8 settles on 1 - 1/2.8 = 0.643, which is row 99 - 64 of 100 over values 0 to 1.
            Bitmap column = new BDOLM().Draw(new Domain(2.8, 1, 0.1, 1), 1, 100);
            // Only row 35 may be black, and any other black row fails, so the column must hold the
            // single settled value and nothing else.
            for (int row = 0; row < 100; row++)
            {
                Same(row == 35 ? Color.Black : Color.White, column.GetPixel(0, row));
            }
        }
    }
}
