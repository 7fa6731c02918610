/*
 * Tests real MathNet vectors for an all-zero or NaN state and finds the scalar ratio between two
 * vectors. FindMultiple uses both tests to turn away inputs it cannot divide by.
 */
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using MathNet.Numerics.LinearAlgebra;
using System;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Convenient utilities for <see cref="MathNet.Numerics.LinearAlgebra.Vector{Double}"/>
    /// 
    /// <para>
    /// IMPORTANT: MathNet numbering begins at index 0, NOT index 1 as in mathematical and
    /// physical applications.
    /// </para>
    /// </summary>
    public static class MathNetDoubleVectorAdditions
    {
        /// <summary>
        /// Uses an exact comparison with 0.0, so tiny rounding residues count as nonzero; an empty
        /// vector reports true.
        /// </summary>
        public static bool IsZeroVector(this Vector<double> v)
        {
            int n = v.Count;

            for (int i = 0; i < n; i++)
            {
                if (v[i] != 0.0)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsNaN(this Vector<double> v)
        {
            int n = v.Count;

            for (int i = 0; i < n; i++)
            {
                if (double.IsNaN(v[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Divides multV by v at the index that IndexWithMaxOutput returns for absolute values. For
        /// multV (2, 4, 6) and v (1, 2, 3) that is index 2, giving 6 / 3 = 2; only that one entry
        /// is compared, so other entries never affect the result.
        /// </summary>
        public static double FindMultiple(this Vector<double> multV, Vector<double> v)
        {
            if (v.IsNaN() || v.IsZeroVector())
            {
                return double.NaN;
            }

            int indexWithMaxOutput = v.IndexWithMaxOutput(z => Math.Abs(z));

            double c = multV[indexWithMaxOutput] / v[indexWithMaxOutput];

            return c;
        }
    }
}
