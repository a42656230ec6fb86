/*
 * Mandelbrot variant that replaces the smooth gradient with cyclic color bands based on the raw
 * escape count, keeping the black interior.
 */
namespace Generators
{
    using System.Drawing;
    using PolyLibTester;

    // Colors points outside the mandelbrot set in bands by escape time
    public class MandelbrotEscapeTime : Mandelbrot
    {
        public MandelbrotEscapeTime()
        {
        }

        public override IGenerator CreateGenerator()
        {
            return new MandelbrotEscapeTime();
        }

        public override string GetName()
        {
            return "Mandelbrot ET";
        }

        protected override Color Shade(int iterations, Complex z)
        {
            // The periods are 32, 16 and 128, with maxima 217, 210 and 254. For example, 40
            // iterations give (56, 112, 80).
            int r = (iterations % 32) * 7;
            int g = (iterations % 16) * 14;
            int b = (iterations % 128) * 2;
            return Color.FromArgb(r, g, b);
        }
    }
}
