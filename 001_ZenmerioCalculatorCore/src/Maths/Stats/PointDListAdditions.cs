using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
    /// <summary>
    /// Least-squares fits of data points, as the expressions of x the regression types draw.
    /// </summary>
    internal static class PointDListAdditions
    {
        /// <summary>
        /// Slope of the least-squares line: Σ(x-x̄)(y-ȳ) / Σ(x-x̄)²; NaN when the x values do not
        /// differ.
        /// </summary>
        public static double GetRegressionSlope(List<PointD> points)
        {
            var meanX = points.Average(p => p.X);
            var meanY = points.Average(p => p.Y);
            var numerator = points.Sum(p => (p.X - meanX) * (p.Y - meanY));
            var denominator = points.Sum(p => (p.X - meanX) * (p.X - meanX));
            return denominator == 0 ? double.NaN : numerator / denominator;
        }

        /// <summary>
        /// Where the least-squares line crosses x = 0: ȳ - slope x̄.
        /// </summary>
        public static double GetRegressionYIntercept(List<PointD> points)
        {
            var meanX = points.Average(p => p.X);
            var meanY = points.Average(p => p.Y);
            return meanY - GetRegressionSlope(points) * meanX;
        }

        /// <summary>
        /// The least-squares line m x + b; null for fewer than two points.
        /// </summary>
        public static TokenExpression GetLeastSquaresRegressionTokenExpression(List<PointD> points)
        {
            if (points.Count < 2)
            {
                return null;
            }
            return TokenExpressions.Linear("x", GetRegressionSlope(points), GetRegressionYIntercept(points));
        }

        /// <summary>
        /// The least-squares polynomial of the given degree, or of one less than the number of
        /// points when there are too few for it; null without points.
        /// </summary>
        public static TokenExpression GetPolynomialRegressionTokenExpression(List<PointD> points, int maxPolynomialDegree)
        {
            if (points.Count == 0)
            {
                return null;
            }
            var degree = Math.Max(0, Math.Min(maxPolynomialDegree, points.Count - 1));
            var xs = points.Select(p => p.X).ToArray();
            var ys = points.Select(p => p.Y).ToArray();
            // Fit gives the constant term first; the polynomial is written from the leading term.
            var coefficients = Fit.Polynomial(xs, ys, degree).Reverse().ToList();
            return TokenExpressions.Polynomial("x", coefficients);
        }
    }
}
