// Stand-in for the PolyLibTester library, which no registry serves: only the members the
// generators call.
namespace PolyLibTester
{
    using System;

    public struct Complex
    {
        private double re;
        private double im;

        public Complex(double real, double imaginary)
        {
            this.re = real;
            this.im = imaginary;
        }

        // Lets plain numbers stand as complex ones, as in z * z * z - 1.
        public static implicit operator Complex(double value)
        {
            return new Complex(value, 0);
        }

        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.re + b.re, a.im + b.im);
        }

        public static Complex operator -(Complex a, Complex b)
        {
            return new Complex(a.re - b.re, a.im - b.im);
        }

        public static Complex operator *(Complex a, Complex b)
        {
            return new Complex((a.re * b.re) - (a.im * b.im), (a.re * b.im) + (a.im * b.re));
        }

        public static Complex operator /(Complex a, Complex b)
        {
            double d = ModulusSquared(b);
            return new Complex(((a.re * b.re) + (a.im * b.im)) / d, ((a.im * b.re) - (a.re * b.im)) / d);
        }

        public static double ModulusSquared(Complex z)
        {
            return (z.re * z.re) + (z.im * z.im);
        }

        public static double Modulus(Complex z)
        {
            return Math.Sqrt(ModulusSquared(z));
        }

        public static double Abs(Complex z)
        {
            return Modulus(z);
        }
    }
}
