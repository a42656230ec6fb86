/*
 * Grayscale Mandelbrot that keeps the parent's iteration and black interior but replaces the
 * smooth gradient with brightness proportional to escape time.
 */
namespace Generators
{
    using System.Drawing;
    using PolyLibTester;

    // Grayscale mandelbrot drawing, black in set, shaded by escape time otherwise
    public class MandelbrotBW : Mandelbrot
    {
        public MandelbrotBW()
        {
        }

        public override IGenerator CreateGenerator()
        {
            return new MandelbrotBW();
        }

        public override string GetName()
        {
            return "Mandelbrot B/W";
        }

        protected override Color Shade(int iterations, Complex z)
        {
            // ComputePoint returns black when i reaches maxIterations, so i is below the limit
            // here and intensity stays under 255. For example, 100 of 200 iterations gives 127.
            int intensity = (int)(((double)iterations) / this.maxIterations * 255);
            return System.Drawing.Color.FromArgb(intensity, intensity, intensity);
        }
    }
}
