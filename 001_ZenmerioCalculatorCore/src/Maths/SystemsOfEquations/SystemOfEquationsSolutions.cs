/*
 * Factory methods that package each outcome of solving a linear system as a
 * SystemOfEquationsSolution. Each one passes a list of dependent names, the full list of names, a
 * complex coefficient matrix and an optional message, leaving null whatever that outcome lacks.
 */
using MathNet.Numerics.LinearAlgebra;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths.SystemsOfEquations
{
	internal static class SystemOfEquationsSolutions
	{
		/// <summary>
		/// The result carries only the message, with no names and no matrix.
		/// </summary>
		public static SystemOfEquationsSolution EverythingIsASolution(List<string> variableNames)
		{
			return MessageOnly("Everything is a solution.");
		}

		public static SystemOfEquationsSolution NoSolutions(List<string> variableNames, bool forSure)
		{
			string message;
			if (forSure)
			{
				message = "no solutions";
			}
			else
			{
				message = "Appears to have no solutions. Roundoff error can confuse this.";
			}
			// A no-solution result keeps the full name list but has no dependent names and no
			// matrix.
			return new SystemOfEquationsSolution(null, variableNames, null, message);
		}

		public static SystemOfEquationsSolution OneSolution(List<string> variableNames, List<Complex> values)
		{
			var nRows = values.Count();
			var nColumns = 1;
			// The values become one column with one row per value, so three values give a 3×1
			// matrix.
			var results = Matrix<Complex>.Build.DenseOfColumnMajor(nRows, nColumns, values);
			return new SystemOfEquationsSolution(variableNames, variableNames, results);
		}

		public static SystemOfEquationsSolution InfinitelyManySolutions(List<string> variableNames, bool forSure)
		{
			string message;
			if (forSure)
			{
				message = "Infinitely many solutions";
			}
			else
			{
				message = "Appears to have infinitely many solutions. Roundoff error can confuse this.";
			}
			// Unlike NoSolutions, this lists every variable as dependent, but it still gives no
			// coefficient matrix.
			return new SystemOfEquationsSolution(variableNames, variableNames, null, message);
		}

		public static SystemOfEquationsSolution MessageOnly(string message)
		{
			return new SystemOfEquationsSolution(null, null, null, message);
		}

		public static SystemOfEquationsSolution Parameterized(List<string> dependentVariableNames, List<string> allVariableNames, Matrix<Complex> coefficients)
		{
			return new SystemOfEquationsSolution(dependentVariableNames, allVariableNames, coefficients);
		}
	}
}
