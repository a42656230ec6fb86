/*
 * Draws the bifurcation diagram of the logistic map p -> r*p*(1-p). Each pixel column is one
 * growth rate r. The map is first run long enough to settle, and the values it then visits inside
 * the domain's vertical band are plotted in black on white. With the default domain, r runs from
 * 2.5 to 4 and populations from 0 to 1.
 */
namespace Generators
{
    using System.Drawing;
    using System.Drawing.Imaging;

    // Generates the bifurcation diagram of the logistic map
    public class BDOLM : IGenerator
    {
        protected Domain domain;
        protected int maxIterations;

        public BDOLM()
        {
            this.domain = new Domain(2.5, 1, 1.5, 1);
            this.maxIterations = 200;
        }

        public virtual IGenerator CreateGenerator()
        {
            return new BDOLM();
        }

        public virtual string GetName()
        {
            return "Biforcation Diagram";
        }

        public virtual Bitmap Draw(Domain domain, int resx, int resy)
        {
            Bitmap map = new Bitmap(resx, resy);
            Graphics graphics = Graphics.FromImage(map);
            // A new Bitmap starts transparent, so it is painted white first to give the black
            // points a background.
            graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, resx, resy));
            graphics.Dispose();
            double width = domain.Width;

            double xStep = width / resx;

            for (int col = 0; col < resx; col++)
            {
                // The domain's X axis holds the growth rate r. For example, at 400 pixels wide
                // xStep is 1.5/400 = 0.00375, so column 200 gives r = 3.25.
                double x = domain.X + col * xStep;
                double population = 0.5;

                // These first 100 iterations are discarded so that early transient values are not
                // drawn.
                for (int i = 0; i < 100; i++)
                {
                    population = x * population * (1 - population);
                }

                for (int i = 0; i < 1000; i++)
                {
                    population = x * population * (1 - population);

                    // The strict bounds keep the computed row inside 0..resy-1.
                    if (population < domain.Y && population > domain.Y - domain.Height)
                    {
                        double diff = population - (domain.Y - domain.Height);
                        // The top of the image is domain.Y. With Y=1, Height=1 and resy=400, a
                        // population of 0.75 gives diff 0.75, offset 300 and row 99.
                        map.SetPixel(col, resy - 1 - (int)(diff * (resy / domain.Height)), Color.Black);
                    }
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
    }
}
