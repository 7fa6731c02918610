/*
 * Solves a linear system given as an augmented matrix of expression tokens. Solve evaluates each
 * cell and stops with a row and column message if any cell gives NaN. Otherwise it takes the last
 * column as the right-hand side and tests the coefficient matrix. A nonsingular, full-rank system
 * is solved directly. A singular one goes by rank: equal ranks of the coefficient and augmented
 * matrices lead to ParameterizedSolution, which row-reduces and removes pivot columns, and unequal
 * ranks give a no-solutions result.
 */
using System;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using System.Numerics;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Maths.SystemsOfEquations;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Maths
{
	internal static class SystemOfEquationsSolver
	{
		/// <summary>
		/// Produces a parameterized solution from the last step of a full row reduction. It returns
		/// null when the reduced matrix has no all-zero trailing row, or when a pivot lies outside
		/// the variable columns.
		/// </summary>
		public static SystemOfEquationsSolution ParameterizedSolution(
			Matrix<Complex> augmentedMathnetMatrix,
			bool allInteger,
			List<string> variableNames,
			IGetWindowModel window
		)
		{
			var parameterNames = new List<string>();
			SystemOfEquationsSolution solution = null;
			// RRComplete yields a sequence of matrices, and only the last one is the fully reduced
			// form.
			var rrMatrix = RowReduction.RRComplete(augmentedMathnetMatrix).LastOrDefault();
			if(AnyType.ReturningNullCheck(rrMatrix))
			{
				var rowCount = rrMatrix.RowCount;
				var lastNonZeroRow = rowCount;
				var reducedMatrix = rrMatrix;
				// Strips all-zero rows from the bottom. For example, a 3-row matrix whose last row
				// is zero ends with lastNonZeroRow = 2 and a 2-row reducedMatrix.
				while(lastNonZeroRow > 0)
				{
					var currentRow = reducedMatrix.Row(lastNonZeroRow-1);
					var allZeroInRow = currentRow.All(z => z == 0);
					if(allZeroInRow == false)
					{
						break;
					}
					--lastNonZeroRow;
					// When every row is zero, every assignment satisfies the system.
					if(lastNonZeroRow==0)
					{
						return SystemOfEquationsSolutions.EverythingIsASolution(variableNames);
					}
					reducedMatrix = reducedMatrix.RemoveRow(lastNonZeroRow);
				}

				// The parameterized result is built only when at least one zero row was stripped
				// and at least one nonzero row remains; otherwise solution stays null.
				if(lastNonZeroRow<rowCount && lastNonZeroRow>0)
				{
					for(int rowIndex = 0; rowIndex < lastNonZeroRow; ++rowIndex)
					{
						var rowOfRRMatrix = rrMatrix.Row(rowIndex);
						// The first nonzero entry of each reduced row marks that row's pivot
						// column.
						var pivotIndex = rowOfRRMatrix.FirstIndex(z=>z!=0);
						if((pivotIndex < variableNames.Count).AssertTrue())
						{
							// Each earlier removal shifts later columns left by one, so the index
							// is offset by the number already removed. For example, pivots 0 and 1
							// both remove column 0 in turn.
							reducedMatrix = reducedMatrix.RemoveColumn(pivotIndex-parameterNames.Count());
							parameterNames.Add(variableNames[pivotIndex]);
						}
						else
						{
							// A pivot at or past variableNames.Count sits in the right-hand-side
							// column, and the method returns null here.
							return solution;
						}
					}
					solution = SystemOfEquationsSolutions.Parameterized(parameterNames,variableNames,reducedMatrix);
				}
			}
			return solution;
		}

		public static SystemOfEquationsSolution Solve
		(
			TokenExpressionMatrix augmentedTEMatrix,
			List<string> variableNames,
			IGetWindowModel window
		)
		{
			SystemOfEquationsSolution solution = null;

			// A cell holding only a minus sign counts as zero. Evaluation errors come back as
			// wrapped error values rather than exceptions, which the NaN check below then catches.
			var filledInWrappers = augmentedTEMatrix.NestedApply(
				te => te.IsLoneMinusSign() ? Wrappers.Zero : te.Evaluate(window,stringStrat:null,exceptionStrat:ExceptionCatchingStrategies.ErrorWrapper)
			);
			// NestedFirst reports -1 for the row when no cell matches.
			filledInWrappers.NestedFirst(w => w.ComplexPayload.IsNaN(), out int badRow, out int badColumn);
			if(badRow != -1)
			{
				return SystemOfEquationsSolutions.MessageOnly($"Error at row {badRow}, column {badColumn}.");
			}
			var payloads = filledInWrappers.NestedApply(w => w.ComplexPayload);
			var rightHandSides = payloads.Select(enumerable => enumerable.LastOrDefault());
			// Every column except the last holds coefficients; the last one holds the right-hand
			// side.
			var coefficients = payloads.Select(list => list.SkipLast());
			var coefficientMatrix = Matrix<Complex>.Build.DenseOfRows(coefficients);
			var rightHandSideVector = MathNet.Numerics.LinearAlgebra.Vector<Complex>.Build.DenseOfEnumerable(rightHandSides);
			// A nonzero determinant with full column rank is treated as non-singular, giving a unique
			// solution.
			if(coefficientMatrix.Determinant() != Complex.Zero && coefficientMatrix.Rank() == coefficientMatrix.ColumnCount)
			{
				var rawAnswer = coefficientMatrix.Solve(rightHandSideVector);
				solution = SystemOfEquationsSolutions.OneSolution(variableNames, rawAnswer.ToList());
			}
			else
			{
				var rankOfCoefficientMatrix = coefficientMatrix.Rank();
                // Equal ranks of the coefficient matrix and the augmented matrix mean the system
                // is consistent. A higher augmented rank means it has no solution.
                var wholeMatrix = Matrix<Complex>.Build.DenseOfRows(payloads);
                var rankOfWholeMatrix = wholeMatrix.Rank();
				bool allInteger = payloads.All(row => row.All(z => z.IsRealInteger()));
				if (rankOfCoefficientMatrix == rankOfWholeMatrix)
				{
					solution = ParameterizedSolution(Matrix<Complex>.Build.DenseOfRows(payloads),allInteger,variableNames,window);
				}
				else
				{
					solution = SystemOfEquationsSolutions.NoSolutions(variableNames, allInteger);
				}
            }

            return solution;
		}

	}
}
