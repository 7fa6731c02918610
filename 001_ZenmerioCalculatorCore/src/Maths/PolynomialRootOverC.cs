/*
 * Holds one complex polynomial root and its multiplicity. It formats the root as "x=value",
 * appending the multiplicity when it is not 1, and supplies a sort order for lists of roots.
 */
using Zenmerio.Common.Maths;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths
{
    internal class PolynomialRootOverC : IPolynomialRoot
    {
        public Complex Z { get; set; }

        private int Multiplicity { get; set; }

        public int GetMultiplicity()
        {
            return Multiplicity;
        }

        public PolynomialRootOverC(Complex z, int multiplicity)
        {
            Z = z;
            Multiplicity = multiplicity;
        }

        public string ToDisplayString(IGetWindowModel window)
        {
            var z = Z;
            var options = window.GetDecimalDisplayOptionsViaWM();
            // Shows at least five decimal places even when the window's options ask for fewer;
            // e.g. 2 becomes 5, while 8 stays 8.
            options.DecimalPlaces = Math.Max(options.DecimalPlaces, 5);

            var complexString = z.DisplayString(options);
            var multiplicity = GetMultiplicity();
            var addition = multiplicity == 1 ? "" : $" (multiplicity {multiplicity})";

            var value = "x=" + complexString + addition;
            return value;
        }

        /// <summary>
        /// Orders roots by multiplicity descending, then by real part ascending, then by imaginary
        /// part ascending. Differences within 1e-12 first count as ties, so nearly equal real parts
        /// fall through to the imaginary comparison. Example: 1+2i and (1+1e-13)-5i are ordered by
        /// imaginary part, so the second comes first.
        /// </summary>
        public static Comparison<PolynomialRootOverC> DefaultComparison =>
            new Comparison<PolynomialRootOverC>((r1, r2) =>
            {

                var m1 = r1.GetMultiplicity();
                var m2 = r2.GetMultiplicity();
                if (m1 > m2)
                {
                    return -1;
                }
                else if (m1 < m2)
                {
                    return 1;
                }

                var z1 = r1.Z;
                var z2 = r2.Z;

                var r1r = z1.Real;
                var r2r = z2.Real;
                var diffr = r1r - r2r;

                var delta = 0.000000000001;
                if (diffr > delta)
                {
                    return 1;
                }
                else if (diffr < -delta)
                {
                    return -1;
                }


                var i1 = z1.Imaginary;
                var i2 = z2.Imaginary;
                var diffi = i1 - i2;

                if (diffi > delta)
                {
                    return 1;

                }
                else if (diffi < -delta)
                {
                    return -1; ;
                }

                if (diffr > 0)
                {
                    return 1;

                }
                else if (diffr < 0)
                {
                    return -1; ;
                }

                // Reached only when diffr is exactly zero and diffi is within tolerance. The sign
                // of diffi decides, with zero treated as positive.
                if (diffi >= 0)
                {
                    return 1;
                }

                return -1;

            });


    }
}
