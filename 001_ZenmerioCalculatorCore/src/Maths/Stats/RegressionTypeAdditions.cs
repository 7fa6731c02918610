/*
 * Maps a regression type to a display name and builds the fitted curve, as a token expression,
 * from a list of points. Polynomial and least-squares fits are handed to the point-list helpers.
 * Exponential and power fits take logarithms of the points, fit a straight line, and then
 * transform the line back. A null result means no regression was requested or the data cannot be
 * fitted.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	internal static class RegressionTypeAdditions
	{
		public static string GetName(this RegressionType type, int polynomialDegree)
		{
			var result = "None";
			switch (type)
			{
				// None keeps the initial "None" text, and any type not listed throws.
				case RegressionType.None: break;

				case RegressionType.LeastSquares: result = "Least squares"; break;
				case RegressionType.Polynomial: result = PolynomialNames.PolynomialDegreeName(polynomialDegree, true); break;
				case RegressionType.Exponential: result = "Exponential"; break;
				case RegressionType.Power: result = "Power"; break;

				default:
					throw new BreakingException();
			}
			return result;
		}

		public static TokenExpression GetRegressionTokenExpression(this RegressionType type, int maxPolynomialDegree, List<PointD> points)
		{
			var result = (TokenExpression)null;
			switch (type)
			{
				case RegressionType.Polynomial:
					result = PointDListAdditions.GetPolynomialRegressionTokenExpression(points, maxPolynomialDegree);
					break;

				case RegressionType.LeastSquares:
					result = PointDListAdditions.GetLeastSquaresRegressionTokenExpression(points);
					break;

				case RegressionType.Exponential:
					var exponentialPoints = new List<PointD>();
					foreach (var pt in points)
					{
						if (pt.Y <= 0)
						{
							// A single y of zero or less makes ln y undefined, so the whole
							// exponential fit is dropped and the result stays null.
							exponentialPoints = null;
							break;
						}
						else
						{
							var newPt = new PointD(pt.X, Math.Log(pt.Y));
							exponentialPoints.Add(newPt);
						}
					}
					if (exponentialPoints != null)
					{
						var tempTokenEx2 = PointDListAdditions.GetLeastSquaresRegressionTokenExpression(exponentialPoints);
						// The line ln y = m x + c, fitted to (x, ln y), becomes y = e^(m x + c) by
						// wrapping the line's encoding in e^( ).
						result = TokenExpression.Decode("e^(" + tempTokenEx2.Encoding + ")");
					}
					break;

				case RegressionType.Power:
					var powerPoints = new List<PointD>();
					foreach (var pt in points)
					{
						// Both x and y are checked, since log of a zero or negative value gives
						// NaN or -infinity here.
						if (pt.X <= 0 || pt.Y <= 0)
						{
							powerPoints = null;
							break;
						}
						else
						{
							var newPt = new PointD(Math.Log(pt.X), Math.Log(pt.Y));
							powerPoints.Add(newPt);
						}
					}
					if (powerPoints != null)
					{
						// Fitting ln y = k ln x + ln A gives the exponent k as the slope and the
						// prefactor A as e to the intercept. For example, an intercept of 0.693
						// gives A ≈ 2.
						var exponent = PointDListAdditions.GetRegressionSlope(powerPoints);
						var preFactor = Math.Exp(PointDListAdditions.GetRegressionYIntercept(powerPoints));
						var powerFunctionString = TokenExpressions.Power(preFactor, exponent, "x");
						result = powerFunctionString;
					}
					break;

				case RegressionType.None: break;

				default:
					throw new BreakingException("Unknown regression type " + type);
			}
			return result;
		}
	}
}
