/*
 * Computes the inverse error function. InitialGuess approximates the inverse of the standard
 * normal CDF with piecewise rational functions. InverseErfUnscaled refines that guess with one
 * correction step measured against cumNormDist. InverseErf then rescales the result to the
 * argument range of erf.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using MathNet.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal static class InverseErrorFunction
    {
        /*
         * Coefficients in rational approximations.
        */
        private const double A1 = -3.969683028665376e+01;
        private const double A2 = 2.209460984245205e+02;
        private const double A3 = -2.759285104469687e+02;
        private const double A4 = 1.383577518672690e+02;
        private const double A5 = -3.066479806614716e+01;
        private const double A6 = 2.506628277459239e+00;

        /// <summary>
        /// A1–A6 form the numerator and B1–B5 (plus a trailing 1) the denominator of the central
        /// rational function in r = q², which is then multiplied by q.
        /// </summary>
        private const double B1 = -5.447609879822406e+01;
        private const double B2 = 1.615858368580409e+02;
        private const double B3 = -1.556989798598866e+02;
        private const double B4 = 6.680131188771972e+01;
        private const double B5 = -1.328068155288572e+01;

        /// <summary>
        /// C1–C6 over D1–D4 (plus 1) form the tail rational function in q = sqrt(-2 ln(1 - p)).
        /// </summary>
        private const double C1 = -7.784894002430293e-03;
        private const double C2 = -3.223964580411365e-01;
        private const double C3 = -2.400758277161838e+00;
        private const double C4 = -2.549732539343734e+00;
        private const double C5 = 4.374664141464968e+00;
        private const double C6 = 2.938163982698783e+00;

        private const double D1 = 7.784695709041462e-03;
        private const double D2 = 3.224671290700398e-01;
        private const double D3 = 2.445134137142996e+00;
        private const double D4 = 3.754408661907416e+00;

	    // Define break-points.
	    private const double P_LOW = 0.02425;
	    private const double P_HIGH = 0.97575;

        public static double InitialGuess(double p)
        {
			// Outside the open interval (0, 1) no finite value exists, so NaN is returned instead
			// of throwing.
			if (p <= 0 || p >= 1 || double.IsNaN(p))
			{
				return double.NaN;
			}

			// Uses the symmetry x(p) = -x(1 - p), so only p >= 0.5 reaches the formulas; p = 0.3
			// becomes -InitialGuess(0.7).
			if (p < 0.5)
			{
				return -InitialGuess(1 - p);
			}

			double x = double.NaN;

		    // Rational approximation for central region.
		    if (p <= P_HIGH)
			{
				var q = p - 0.5;
				var r = q * q;
				x = ((((A1 * r + A2) * r + A3) * r + A4) * r + A5) * r + A6;

				x *= q;

				x /= (((((B1 * r + B2) * r + B3) * r + B4) * r + B5) * r + 1);
			}
		    // Rational approximation for upper region.
		    else
			{
				// Used only when p > P_HIGH; for p = 0.99, 1 - p = 0.01 and q = sqrt(-2 ln 0.01) ≈
				// 3.03.
				var q = Math.Sqrt(- 2 * Math.Log(1 - p));
				x =  -(((((C1 * q + C2) * q + C3) * q + C4) * q + C5) * q + C6);
				x /= (((((D1 * q + D2) * q + D3) * q + D4) * q + 1));
		    }

			if (double.IsNaN(x))
			{
				throw new TheAuthorOfThisMethodScrewedUpException();
			}

			return x;
        }

		public static double cumNormDist(double x)
        {
			double t = SpecialFunctions.Erf((x / Math.Sqrt(2.0)));
			return 0.5 * (1.0 + t);
        }

        public static double InverseErfUnscaled(double t)
        {
			var x = InitialGuess(t);

            // This is 1/φ(x), the reciprocal of the normal density, so newtonMeat is the CDF error
            // divided by the density.
            var pdfPart = Math.Sqrt(2 * Math.PI) * Math.Exp((x * x) / 2);

			var cdfPart = cumNormDist(x);

			var newtonMeat = (cdfPart - t) * pdfPart;
			
			// Plain Newton would return x - newtonMeat; the denominator adds a curvature term. A
			// NaN from InitialGuess passes through to the result.
			var result = x - (newtonMeat / (1 + x * newtonMeat / 2));
			return result;
        }

		public static double InverseErf(double x)
		{
			// erf⁻¹(x) = Φ⁻¹((x + 1)/2)/√2. For x = 0, t = 0.5, and both the guess and the
			// correction are 0. When |x| >= 1 the result is NaN.
			return InverseErfUnscaled(x / 2 + 0.5) / Math.Sqrt(2);
		}
    }
}
