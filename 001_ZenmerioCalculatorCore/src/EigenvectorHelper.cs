using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;
using Vector = MathNet.Numerics.LinearAlgebra.Vector<System.Numerics.Complex>;
using Matrix = MathNet.Numerics.LinearAlgebra.Matrix<System.Numerics.Complex>;

namespace Zenmerio.Calculator.Core
{
	public class EigenvectorHelper
	{
		public const int DecimalPlaces = 3;

		public static Vector GetDisplayEigenvector(Vector rawEigenvector, EigenvectorShowStyle style)
		{
			// Tiny real or imaginary parts are rounded first, so near-duplicate columns become
			// equal for the Contains check in GetDisplayEigenvectors.
			var values = rawEigenvector.RoundSmallPartsToIntegers();
			Predicate<Vector> reverser = style.ShouldReverseSign();
			if (style.IsUnitCircle())
			{
				return values.ToUnitVector(reverser);
			}
			else if (style.IsUnitSquare())
			{
				return values.ToUnitSquareVector(reverser);
			}
			else
			{
				// Returns null for any style that is neither unit circle nor unit square; callers
				// skip null vectors.
				return null;
			}
		}

		/// <summary>
		/// Returns null when the decomposition throws, even after the one retry on the conjugated
		/// matrix.
		/// </summary>
		public static Matrix GetEigenvectors(Matrix matrix, Boolean tryTransposeToWorkAroundMathnetBug = true)
		{
			try
			{
				var evd = matrix.Evd();
				var d = evd.EigenValues;
				return evd.EigenVectors;
			}
			catch
			{
				if (tryTransposeToWorkAroundMathnetBug)
				{
					// mathnet is acting screwy with the eigenvector computations. some of them, it can't find
					// due to a divide by zero error.
					// in these cases, we find that transposing the matrix can help.
					// i'm guessing that the divide by zero error is float/double comparison
					// based, and under transposition the roundoff errors work out nicer.
					var elementarySwap = ElementaryMatrices.RowSwap(2, 0, 1);
					// Conjugating by a row swap keeps the eigenvalues, but the eigenvectors come
					// back with the same rows swapped.
					var otherMatrix = (elementarySwap * matrix * elementarySwap);
					// Passing false limits this to a single retry, so the recursion cannot loop.
					var otherResult = GetEigenvectors(otherMatrix, false);
					if (otherResult == null)
					{
						return null;
					}
					else
					{
						// the eigenvectors are a change of basis for the matrix.
						// so instead of something like
						// (1, 0)
						// we may have gotten
						// (0, 1)
						// from which we need to perform the inverse
						// transformation
						var result = elementarySwap * otherResult;
						return result;
					}
				}
				else
				{
					return null;
				}
			}
		}

		public static List<Vector> GetDisplayEigenvectors(Matrix matrix, EigenvectorShowStyle showStyle)
		{
			var displayedValues = new List<Vector>();
			// A constant multiple of the identity has every nonzero vector as an eigenvector, so
			// no list is built and the result is empty.
			if (!matrix.IsConstantMultipleOfIdentity())
			{
				var vectors = GetEigenvectors(matrix);
				if (vectors != null)
				{
					var columns = vectors.EnumerateColumns();
					foreach (var rawEigenvector in columns)
					{
						var vector = GetDisplayEigenvector(rawEigenvector, showStyle);
						// Columns that give the same display vector are listed once.
						if (vector != null && !displayedValues.Contains(vector))
						{
							displayedValues.Add(vector);
						}
					}
				}
			}
			return displayedValues;
		}

		public static List<string> GetNondrawableEigenvectorStrings(Matrix matrix, EigenvectorShowStyle style)
		{
			var result = new List<string>();
			if(style != EigenvectorShowStyle.None)
			{
				var isConstantMultipleOfIdentity = matrix.IsConstantMultipleOfIdentity();
				var values = GetDisplayEigenvectors(matrix, style);
				if (isConstantMultipleOfIdentity)
				{
					var str = matrix[0, 0].DisplayString(DecimalPlaces);
					result.Add("Every nonzero vector is");
					result.Add($"an Eigenvector, with λ={str}");
				}
				else
				{
					foreach (var eigenvector in values)
					{
						var values2 = eigenvector.RoundSmallPartsToIntegers();
						// Only vectors with a nonzero imaginary part are listed here, since real
						// ones can be drawn.
						if (!values2.All(z => z.Imaginary == 0))
						{
							var str = ListWrapper.FromMathNetVector(values2, VectorType.Plain).GetDisplayString(DecimalPlaces);
							var mathValue = matrix.GetEigenvalueForEigenvector(values2);
							var str2 = mathValue.DisplayString(DecimalPlaces);
							var display = $"{str} (λ={str2})";
							result.Add(display);
						}
					}
					// The heading is added only when at least one vector was listed, so an empty
					// result stays empty.
					if (result.Count > 0) result.Insert(0, "Eigenvectors:");
				}
			}
			return result;
		}
	}
}
