/*
 * Escape-time rendering of a Julia set with a fixed constant c. Draw maps each pixel to a complex
 * point, ComputePoint iterates z -> z^2 + c starting from that point, and Shade turns the escape
 * count into banded colors. Points that never escape are black.
 */
namespace Generators
{
    using System.Drawing;
    using PolyLibTester;

    // Julia Escape Time
    public class JuliaEscapeTime : IGenerator
    {
        protected Domain domain;
        protected int maxIterations;

        public JuliaEscapeTime()
        {
            this.domain = new Domain(-1.5, 1.5, 3, 3);
            this.maxIterations = 200;
        }

        public virtual IGenerator CreateGenerator()
        {
            return new JuliaEscapeTime();
        }

        public virtual string GetName()
        {
            return "Julia ET";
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
                // Rows go downward from domain.Y, so row 0 is the top edge.
                double y = domain.Y - yStep * row;

                for (int col = 0; col < resx; col++)
                {
                    // With the default domain at 400x400, xStep is 3/400 = 0.0075, so pixel
                    // (200,200) maps to (0,0).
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
            Complex c = new Complex(-0.74434, -0.10772);

            // Comparing the squared modulus with 4 tests |z| < 2, the escape radius, without
            // taking a square root.
            while (Complex.ModulusSquared(z) < 4.0 && i < this.maxIterations)
            {
                i++;
                z = (z * z) + c;
            }

            // Reaching the limit means the point never escaped within maxIterations and is treated
            // as part of the set.
            if (i == this.maxIterations)
            {
                return Color.Black;
            }

            return this.Shade(i, z);
        }

        protected virtual Color Shade(int iterations, Complex z)
        {
            // Each channel cycles with a different period: red every 32 iterations, green every
            // 16, blue every 128. The maxima are 217, 210 and 254, all within 0..255. For example,
            // 40 iterations give (56, 112, 80).
            int r = (iterations % 32) * 7;
            int g = (iterations % 16) * 14;
            int b = (iterations % 128) * 2;

            return Color.FromArgb(r, g, b);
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
