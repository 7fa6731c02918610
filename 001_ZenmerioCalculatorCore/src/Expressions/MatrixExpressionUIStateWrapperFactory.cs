/*
 * Applies the window's matrix rounding to the wrapper, builds a grid from the result and frames
 * that grid as a matrix. The result is null whenever the grid factory returns null.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	class MatrixExpressionUIStateWrapperFactory :
		ExpressionUIStateWrapperFactory
	{
		public override IExpressionUIState FromWrapper(
			IWrapper wrapper,
			IGetWindowModel window
		)
		{
			wrapper = wrapper.ApplyMatrixRounding(window);
			var factory = ExpressionUIStateWrapperFactories.Grid;
			MatrixExpressionUIState output = null;
			var gridOutput = factory.FromWrapper(wrapper, window);
			if (gridOutput != null)
			{
				output = new MatrixExpressionUIState(gridOutput as ConcreteExpressionUIStateGrid);
			}
			return output;
		}
	}
}
