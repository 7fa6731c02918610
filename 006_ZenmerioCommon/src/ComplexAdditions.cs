using System;
using System.Globalization;
using System.Numerics;

namespace Zenmerio.Common
{
    /// <summary>
    /// Complex number helpers.
    /// </summary>
    public static partial class ComplexAdditions
    {
        public static Complex NaN { get; } = new Complex(double.NaN, double.NaN);

        public static bool IsReal(this Complex z)
        {
            return z.Imaginary == 0;
        }

        /// <summary>
        /// A nonzero number on the imaginary axis.
        /// </summary>
        public static bool IsImaginary(Complex z)
        {
            return z.Real == 0 && z.Imaginary != 0;
        }

        /// <summary>
        /// A real whole number (no imaginary part, finite, no fraction).
        /// </summary>
        public static bool IsRealInteger(this Complex z)
        {
            return z.Imaginary == 0 && !double.IsNaN(z.Real) && !double.IsInfinity(z.Real) && z.Real == Math.Floor(z.Real);
        }

        /// <summary>
        /// The imaginary part is within tolerance of zero.
        /// </summary>
        public static bool IsAlmostReal(this Complex z, double tolerance = Maths.RoundoffTolerances.DoubleTypicalRoundoff)
        {
            return Math.Abs(z.Imaginary) <= tolerance;
        }

        /// <summary>
        /// The real part is within tolerance of zero.
        /// </summary>
        public static bool IsAlmostImaginary(this Complex z, double tolerance = Maths.RoundoffTolerances.DoubleTypicalRoundoff)
        {
            return Math.Abs(z.Real) <= tolerance;
        }

        public static bool IsNaN(this Complex z)
        {
            return double.IsNaN(z.Real) || double.IsNaN(z.Imaginary);
        }

        /// <summary>
        /// The real value of a number with no imaginary part; null otherwise.
        /// </summary>
        public static double? ToDoubleQ(this Complex z)
        {
            if (z.Imaginary == 0)
            {
                return z.Real;
            }
            return null;
        }

        /// <summary>
        /// The int a real whole number is; null for NaN, an imaginary part, a fraction or a value
        /// out of the int range.
        /// </summary>
        public static int? ToInteger(this Complex z)
        {
            var x = z.Real;
            if (z.Imaginary != 0 || double.IsNaN(x) || x != Math.Floor(x) || x < int.MinValue || x > int.MaxValue)
            {
                return null;
            }
            return (int)x;
        }

        /// <summary>
        /// x^y; a real whole exponent is taken by repeated products, so i^2 is exactly -1, and a
        /// zero base gives 0 (positive real part of y), 1 (y = 0) or NaN.
        /// </summary>
        public static Complex ComplexPower(this Complex x, Complex y)
        {
            if (x == Complex.Zero)
            {
                if (y == Complex.Zero) return Complex.One;
                return y.Real > 0 ? Complex.Zero : NaN;
            }
            if (y.Imaginary == 0 && y.Real == Math.Floor(y.Real) && Math.Abs(y.Real) <= 1024)
            {
                return IntegerPower(x, (int)y.Real);
            }
            return Complex.Pow(x, y);
        }

        /// <summary>
        /// Each part within the tolerance of a whole number becomes that number, so roundoff such
        /// as 1E-17i goes.
        /// </summary>
        public static Complex RoundSmallPartsToIntegers(this Complex z, double tolerance)
        {
            return new Complex(z.Real.RoundIfCloseToInteger(tolerance), z.Imaginary.RoundIfCloseToInteger(tolerance));
        }

        /// <summary>
        /// Number text as TryParse reads it back: "3", "2i", "1.5-2i"; roundTrip writes each part
        /// without loss.
        /// </summary>
        public static string ToString(this Complex z, bool roundTrip)
        {
            Func<double, string> part = x => roundTrip ? x.ToStringLossless() : x.ToString(CultureInfo.InvariantCulture);
            if (z.Imaginary == 0)
            {
                return part(z.Real);
            }
            var imaginary = part(z.Imaginary) + "i";
            if (z.Real == 0)
            {
                return imaginary;
            }
            var sign = imaginary.StartsWith("-") ? "" : "+";
            return part(z.Real) + sign + imaginary;
        }

        public static double RealPart(Complex z)
        {
            return z.Real;
        }

        public static bool IsFinite(this Complex z)
        {
            return double.IsFinite(z.Real) && double.IsFinite(z.Imaginary);
        }

        /// <summary>
        /// z to a whole power by repeated squaring, so i^n stays exact.
        /// </summary>
        public static Complex IntegerPower(Complex z, int power)
        {
            var result = Complex.One;
            var factor = z;
            var n = power < 0 ? -(long)power : power;
            while (n > 0)
            {
                if ((n & 1) == 1) result *= factor;
                factor *= factor;
                n >>= 1;
            }
            return power < 0 ? Complex.One / result : result;
        }

        /// <summary>
        /// Reads "a+bi", "bi", "a-bi" or a real number; other text gives NaN.
        /// </summary>
        public static Complex TryParse(string text)
        {
            var s = (text ?? "").Trim().Replace(" ", "");
            if (!s.EndsWith("i"))
            {
                return new Complex(s.TryParse(), 0);
            }
            var body = s.Substring(0, s.Length - 1);
            // The imaginary part starts at the last sign that is not an exponent's.
            var split = -1;
            for (var k = body.Length - 1; k > 0; k--)
            {
                if ((body[k] == '+' || body[k] == '-') && body[k - 1] != 'E' && body[k - 1] != 'e')
                {
                    split = k;
                    break;
                }
            }
            var realText = split == -1 ? "0" : body.Substring(0, split);
            var imaginaryText = split == -1 ? body : body.Substring(split);
            double imaginary = imaginaryText == "" || imaginaryText == "+" ? 1 : imaginaryText == "-" ? -1 : imaginaryText.TryParse();
            return new Complex(realText.TryParse(), imaginary);
        }
    }
}
