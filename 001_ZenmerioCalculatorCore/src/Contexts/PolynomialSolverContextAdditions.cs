using System;
using System.Globalization;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Number conversions the polynomial solver uses on its coefficients and roots.
    /// </summary>
    internal static class PolynomialSolverContextAdditions
    {
        /// <summary>
        /// The exact decimal value of the double's round-trip text, e.g. 0.1 gives 1·10^-1 and
        /// 1E-05 gives 1·10^-5; null for NaN and the infinities.
        /// </summary>
        public static BigDecimal ToBigDecimal(this double x)
        {
            var text = x.ToString("R", CultureInfo.InvariantCulture);
            var parts = text.Split('E');
            var mantissa = BigDecimal.Parse(parts[0], false);
            if (mantissa == null || parts.Length == 1)
            {
                return mantissa;
            }
            var exponent = int.Parse(parts[1], CultureInfo.InvariantCulture);
            return new BigDecimal(mantissa.N, mantissa.PowerOfTen + exponent);
        }

        /// <summary>
        /// A real or imaginary part that is tiny next to the root's size (below 1e-12 of it, or of 1
        /// for small roots) becomes zero, so 2+1E-17i shows as 2.
        /// </summary>
        public static Complex RoundSmallPartsForPolynomialCalculations(this Complex z)
        {
            var tolerance = 1e-12 * Math.Max(1, z.Magnitude);
            return new Complex(z.Real.RoundSmallToZero(tolerance), z.Imaginary.RoundSmallToZero(tolerance));
        }
    }
}
