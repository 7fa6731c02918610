/*
 * Factory methods for power, fraction and square-root nodes. Each wraps its parts in nailed states
 * with the matching nails from Nails before building the node.
 */
#region

using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Nailing;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public static class NailableExpressionUIStates
	{
		public static NailableExpressionUIState Power(IExpressionUIState theBase,
			IExpressionUIState exponent)
		{
			var rnc2 = NailedExpressionUIStates.WithContent(exponent, Nails.Superscript);
			var result = new SuperscriptExpressionUIState(theBase, rnc2);
			return result;
		}

		public static NailableExpressionUIState Fraction(IExpressionUIState numerator,
			IExpressionUIState denominator)
		{
			// RowIfNeededSingleton returns a Row unchanged, so calling it here and again inside
			// WithContent still gives a single row around the numerator.
			var rnc2 = NailedExpressionUIStates.WithContent(numerator.RowIfNeededSingleton(), Nails.Numerator);
			var rnc1 = NailedExpressionUIStates.WithContent(denominator, Nails.Denominator);
			var result = new FractionExpressionUIState(rnc2, rnc1);
			return result;
		}

		public static NailableExpressionUIState SquareRoot(IExpressionUIState inner)
		{
			// The square-root content gets separate nails for measuring and for arranging.
			var result = new SquareRootExpressionUIState(
				NailedExpressionUIStates.WithContent(inner, Nails.RootContentMeasure,
					Nails.RootContentArrange));
			return result;
		}
	}
}
