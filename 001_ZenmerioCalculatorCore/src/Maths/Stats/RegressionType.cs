/*
 * Regression model to fit, or None for no fit.
 */
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	public enum RegressionType
	{
		None,
		LeastSquares,
		Polynomial,
		Exponential,
		Power
	}
}
