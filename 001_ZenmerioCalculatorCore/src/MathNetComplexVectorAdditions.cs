using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using MathNet.Numerics.LinearAlgebra;
using System;
using Complex = System.Numerics.Complex;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Convenient utilities for <see cref="MathNet.Numerics.LinearAlgebra.Vector{Complex}"/>
    /// 
    /// <para>
    /// IMPORTANT: MathNet numbering begins at index 0, NOT index 1 as in mathematical and
    /// physical applications.
    /// </para>
    /// </summary>
    public static class MathNetComplexVectorAdditions
    {
        /// <summary>
        /// Joins the entries with single spaces and no trailing space, each shown with four decimal
        /// places. An empty vector gives an empty string.
        /// </summary>
        public static string ToSpaceSeparatedString(this Vector<Complex> vector)
        {
            string str = "";

            DecimalDisplayOptions decimalOptions = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(4);

            bool isFirstEntry = true;

            foreach (var z in vector)
            {
                if (isFirstEntry)
                {
                    isFirstEntry = false;
                }
                else
                {
                    str += " ";
                }

                string str2 = z.DisplayString(decimalOptions);

                str += str2;
            }

            return str;
        }

        public static bool IsZeroVector(this Vector<Complex> v)
        {
            int n = v.Count;

            for (int i = 0; i < n; i++)
            {
                if (v[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsNaN(this Vector<Complex> v)
        {
            int n = v.Count;

            for (int i = 0; i < n; i++)
            {
                if (v[i].IsNaN())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scales the vector so that whichever of the first two entries has the larger magnitude
        /// becomes exactly 1. For example, (2, 4) becomes (0.5, 1). Needs at least two entries. If
        /// both of the first two entries are zero, the scale factor is a complex division by zero.
        /// </summary>
        public static Vector<Complex> ToUnitSquareVector(this Vector<Complex> v, Predicate<Vector<Complex>> reverseDirection = null)
        {
            double absX = Complex.Abs(v[0]);
            double absY = Complex.Abs(v[1]);

            // On a tie in magnitude the second entry is the divisor, so (3, -3) becomes (-1, 1).
            Complex multiple = (absX > absY) ? 1 / v[0] : 1 / v[1];

            Vector<Complex> multV = v * multiple;

            // A null predicate counts as false, so the direction is kept.
            Vector<Complex> multV2 = reverseDirection.SafeInvoke(multV, false) ? (-multV) : multV;

            return multV2;
        }

        /// <summary>
        /// Returns a unit vector in the same direction as this vector.
        /// 
        /// <para>
        /// If this vector is the zero vector or any component is NaN, the input vector is returned.
        /// </para>
        /// </summary>
        /// <param name="reverseSign">
        /// If not null, and this function results in true,
        /// the result will be reversed in sign.
        /// </param>
        public static Vector<Complex> ToUnitVector(this Vector<Complex> v, Predicate<Vector<Complex>> reverseSign = null)
        {
            // A zero vector has no direction, and a NaN entry would make the norm NaN, so both
            // come back unchanged rather than divided.
            if (v.IsZeroVector() || v.IsNaN())
            {
                return v;
            }

            // The L2 norm of a complex vector uses entry magnitudes, so (3, 4i) has length 5.
            double length = v.L2Norm();

            Vector<Complex> unit = v / length;

            if (reverseSign.SafeInvoke(unit, false))
            {
                return -unit;
            }

            return unit;
        }

        /// <summary>
        /// Changes the vector in place and returns the same instance, so callers that keep the
        /// input see the rounded entries too.
        /// </summary>
        public static Vector<Complex> RoundSmallPartsToIntegers(this Vector<Complex> v)
        {
            int cnt = v.Count;

            for (int i = 0; i < cnt; i++)
            {
                v[i]  = v[i].RoundSmallPartsToIntegers(1e-12);
            }

            return v;
        }

        /// <summary>
        /// Gives c such that multV is about c times v, read off at the entry of v with the largest
        /// magnitude. Dividing by that entry keeps the divisor far from zero. For example, multV
        /// (2, 6) over v (1, 3) gives 6 / 3 = 2.
        /// </summary>
        public static Complex FindMultiple(this Vector<Complex> multV, Vector<Complex> v)
        {
            // A zero or NaN v has no usable divisor, so the result is NaN instead of a division by
            // zero.
            if (v.IsNaN() || v.IsZeroVector())
            {
                return ComplexAdditions.NaN;
            }

            int indexWithMaxOutput = v.IndexWithMaxOutput(z => Complex.Abs(z));

            Complex c = multV[indexWithMaxOutput] / v[indexWithMaxOutput];

            return c;
        }
    }
}
