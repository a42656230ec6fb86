/*
 * Grayscale Newton fractal that keeps Newton3's iteration but ignores which root was reached,
 * shading only by iteration count.
 */
namespace Generators
{
    using System.Drawing;
    using PolyLibTester;

    public class Newton3BW : Newton3
    { 
        public override IGenerator CreateGenerator()
        {
            return new Newton3BW();
        }

        public override string GetName()
        {
            return "Newton 3 B/W";
        }

        protected override Color Shade(int iterations, Complex z, double d1, double d2, double d3)
        {
            // Shade runs even when no root was reached, so hitting the limit of 50 gives 255,
            // white.
            int intensity = (int)(((double)iterations) / this.maxIterations * 255);
            return System.Drawing.Color.FromArgb(intensity, intensity, intensity);
        }
    }
}
