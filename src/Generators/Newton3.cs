/*
 * Newton-fractal renderer for z^3 - 1. Draw maps each pixel to a starting point. ComputePoint
 * applies Newton's method until the point comes within tol of one of the three cube roots of unity
 * or runs out of iterations. Shade colors the pixel red, green or blue by the root reached, with
 * brightness rising with the iteration count. Points that reach no root are black.
 */
namespace Generators
{
    using System;
    using System.Drawing;
    using PolyLibTester;

    public class Newton3 : IGenerator
    {
        protected Domain domain;
        protected int maxIterations;
        protected double tol;
        /// <summary>
        /// The three cube roots of unity: 1 and -0.5 ± i*sin(2π/3), where sin(2π/3) = √3/2.
        /// </summary>
        protected Complex r1, r2, r3;

        public Newton3()
        {
            this.domain = new Domain(-2, 2, 4, 4);
            this.maxIterations = 50;
            double pi2o3 = 2 * Math.PI / 3;
            this.tol = 1e-4;
            this.r1 = new Complex(1, 0);
            this.r2 = new Complex(-0.5, Math.Sin(pi2o3));
            this.r3 = new Complex(-0.5, -Math.Sin(pi2o3));
        }

        public virtual IGenerator CreateGenerator()
        {
            return new Newton3();
        }

        public virtual string GetName()
        {
            return "Newton 3";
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
                // Row 0 is the top edge at domain.Y.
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
            Complex z = point;
            int i = 0;

            // Iteration stops as soon as z is within tol of any root or the iteration limit is
            // reached.
            while (i < this.maxIterations && Complex.Abs(z - r1) >= tol && Complex.Abs(z - r2) >= tol && Complex.Abs(z - r3) >= tol)
            {
                i++;

                // The derivative 3z^2 vanishes at 0, so the step is skipped there. A start at 0
                // then stays at 0 until the limit and is drawn black.
                if (Complex.Abs(z) > 0)
                {
                    // Newton step z - f(z)/f'(z) with f(z) = z^3 - 1 and f'(z) = 3z^2.
                    z -= (z * z * z - 1) / (z * z * 3);
                }
            }

            return this.Shade(i, z, Complex.Abs(z - r1), Complex.Abs(z - r2), Complex.Abs(z - r3));
        }

        protected virtual Color Shade(int iterations, Complex z, double d1, double d2, double d3)
        {
            // Slow convergence gives a brighter pixel. For example, 10 of 50 iterations gives 51.
            int intensity = (int)(((double)iterations) / this.maxIterations * 255);

            // The roots are tested in order r1, r2, r3, and the first one within tolerance picks
            // the channel.
            if (d1 < tol)
            {
                return System.Drawing.Color.FromArgb(intensity, 0, 0);
            }
            else if (d2 <= tol)
            {
                return System.Drawing.Color.FromArgb(0, intensity, 0);
            }
            else if (d3 <= tol)
            {
                return System.Drawing.Color.FromArgb(0, 0, intensity);
            }

            // Reached when the limit hit before z came near any root.
            return Color.Black;
        }
    }
}
