/*
 * Axis-aligned rectangle of the plane. X and Y are its top-left corner, and the generators step Y
 * downward by Height over the rows. Because it is a struct, GetDomain hands out copies.
 */
namespace Generators
{
    // Represents a subset of the finite plane
    public struct Domain
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public Domain(double x, double y, double w, double h)
            : this()
        {
            this.X = x;
            this.Y = y;
            this.Width = w;
            this.Height = h;
        }

        public override string ToString()
        {
            return string.Format("X={0:0.000}, Y={1:0.000}, W={2:0.000}, H={3:0.000}", this.X, this.Y, this.Width, this.Height);
        }
    }
}
