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
