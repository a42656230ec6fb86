/*
 * Renders the Mandelbrot set with smooth coloring. Draw maps each pixel to a complex point c.
 * ComputePoint iterates z -> z^2 + c from z = c until |z| reaches 2 or maxIterations is hit, and
 * points that never escape are black. Shade turns the fractional escape count into a
 * blue-green-red gradient. Subclasses override Shade, CreateGenerator and GetName to change the
 * coloring while reusing Draw and ComputePoint.
 */
namespace Generators
{
    using System;
    using System.Drawing;
    using PolyLibTester;

    public class Mandelbrot : IGenerator
    {
        protected Domain domain;
        protected int maxIterations;

        public Mandelbrot()
        {
            this.domain = new Domain(-2.0, 1.5, 3, 3);
            this.maxIterations = 200;
        }

        public virtual IGenerator CreateGenerator()
        {
            return new Mandelbrot();
        }

        public virtual string GetName()
        {
            return "Mandelbrot";
        }

        public virtual Bitmap Draw(Domain domain, int resx, int resy)
        {
            Bitmap map = new Bitmap(resx, resy);
            double width = domain.Width;
            double height = domain.Height;

            double xStep = width / resx;
            double yStep = height / resy;

            for (int row = 0; row < resy; row++)
            {
                // Row 0 is the top edge at domain.Y, and y falls as the row index grows.
                double y = domain.Y - yStep * row;

                for (int col = 0; col < resx; col++)
                {
                    double x = domain.X + xStep * col;
                    Complex value = new Complex(x, y);
                    map.SetPixel(col, row, this.ComputePoint(value));
                }
            }
            
            return map;
        }

        public virtual Domain GetDomain()
        {
            return this.domain;
        }

        public virtual void SetDomain(Domain domain)
        {
            this.domain = domain;
        }

        protected virtual Color ComputePoint(Complex point)
        {
            int i = 0;
            Complex z = point;

            while (Complex.ModulusSquared(z) < 4.0 && i < this.maxIterations)
            {
                i++;
                // Adding the starting point as c on every step is what makes this the Mandelbrot
                // iteration rather than a Julia one.
                z = (z * z) + point;
            }

            if (i == this.maxIterations)
            {
                return Color.Black;
            }

            return this.Shade(i, z);
        }

        protected virtual Color Shade(int iterations, Complex z)
        {
            // The fractional count is rn = i + 1 - log2(ln|z|). For example, 10 iterations with
            // |z| = e^2 give nu 1, rn 10 and d 10/200 = 0.05.
            double log_zn = Math.Log(Complex.Modulus(z));
            double nu = Math.Log(log_zn) / Math.Log(2);
            double rn = iterations + 1 - nu;
            double d = rn / this.maxIterations;

            double alpha = 0.8;
            // d can fall outside 0..1, so it is clamped before being mapped to a color.
            d = Clamp(d, 0.0, 1.0);

            // Maps d from 0..1 onto temp in [0.8, 5.2]. For example, d = 0.05 gives temp 1.02.
            double temp = (float)(6.0 - 2.0 * alpha) * d + alpha;
            // Each channel is a trapezoid equal to 1 on a plateau: blue for temp 1..2, green for
            // 2..4, red for 4..5. At temp 1.02 this gives roughly (0, 0.02, 1), nearly pure blue,
            // and no channel exceeds 1.
            double r = Math.Max(0, (3 - Math.Abs(temp - 4) - Math.Abs(temp - 5)) / 2);
            double g = Math.Max(0, (4 - Math.Abs(temp - 2) - Math.Abs(temp - 4)) / 2);
            double b = Math.Max(0, (3 - Math.Abs(temp - 1) - Math.Abs(temp - 2)) / 2);

            return Color.FromArgb((int) (r * 255), (int) (g * 255), (int) (b * 255));
        }

        // Clamps a value to a range
        protected double Clamp(double val, double min, double max)
        {
            // Testing !(val > min) also sends NaN to min.
            if (!(val > min))
            {
                return min;
            }
            else if (val <= max)
            {
                return val;
            }

            return max;
        }
    }
}
