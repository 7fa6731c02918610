/*
 * Turns a system-of-equations solution into display text, one string per solved variable followed
 * by the solution's message if it has one. ToSolutionStrings reads the parameterization matrix row
 * by row: the last column is the constant and the earlier columns hold parameter coefficients,
 * which are negated for display. ToSolutionString joins those strings with "; " to give a single
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using System.Numerics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths
{
	internal static class SystemOfEquationsSolutionAdditions
	{
		public static List<string> ToSolutionStrings(this SystemOfEquationsSolution solution, IGetWindowModel window)
		{
			var thingsToReturn = new List<string>();

			var variableNames = solution.VariableNames;
			var parameterization = solution.ParameterizationCoefficients;
			if(parameterization!=null)
			{
				var paramNames = solution.ParameterNames;
				// Only variables that are not parameters get a line, and they are paired with
				// matrix rows by position in this filtered list.
				var varNames = (from varName in variableNames where paramNames.Contains(varName) == false select varName).ToList();
				var varCount = varNames.SafeCount();
				var varRowCount = parameterization.RowCount;
				// The row and column limits are clamped to the smaller of the name count and the
				// matrix size, so a mismatch between names and matrix shape drops the extra
				// entries rather than indexing out of range.
				var actualUseableVarCount = Math.Min(varCount, varRowCount);
				var paramCount = paramNames.SafeCount();
				var paramColumnCount = parameterization.ColumnCount - 1;
				var actualUseableParamCount = Math.Min(paramCount,paramColumnCount);
				for(int iVar = 0; iVar < actualUseableVarCount; ++iVar)
				{
					// done stays true until some nonzero term is written, so a variable with no
					// constant and no parameter terms shows as "=0".
					var done = true;
					var thisSolutionString = varNames[iVar] + "=";
					var constantPayload = parameterization[iVar, paramColumnCount];
					if(constantPayload != 0)
					{
						thisSolutionString += CalculatorNumberFormatAdditions.DecimalDisplayStringWithCurrentSettings(constantPayload, window);
						done = false;
					}
					for(int iParameter = 0; iParameter < actualUseableParamCount; ++iParameter)
					{
						var paramCoeff = parameterization[iVar, iParameter];
						if(paramCoeff!=0)
						{
							var paramName = paramNames[iParameter];
							// Coefficients are negated, as if moved to the other side of the
							// equation. For example, row [2, 5] with parameter z and variable x
							// gives "x=5" plus the term for -2 and z; the last argument asks for a
							// joining sign only when something was already written.
							var displayString = ComplexAdditions.TermDisplayString(-paramCoeff,paramName,done==false);
							thisSolutionString += displayString;
							done = false;
						}
					}
					if (done)
					{
						thisSolutionString += "0";
					}
					// A line break ends each variable's line only when the solution has
					// parameters.
					if (actualUseableParamCount > 0)
					{
						thisSolutionString += Environment.NewLine;
					}
					thingsToReturn.Add(thisSolutionString);
				}
			}
			if(solution.Message!=null)
			{
				thingsToReturn.Add(solution.Message);
			}
			return thingsToReturn;
		}

		public static string ToSolutionString(this SystemOfEquationsSolution solution, IGetWindowModel window)
		{
			List<string> strings = solution.ToSolutionStrings(window);
			return string.Join("; ",strings);
		}
	}
}
