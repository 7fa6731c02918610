/*
 * Shared wrapper factories built from one another: matrix over grid, wrapped grid over matrix, and
 * rows over text or over grid-or-text. CalculatorDisplayAnswer tries the wrapped grid, then a
 * flexible row, then text, and ends with the no-expression error state.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	static class ExpressionUIStateWrapperFactories
	{
		public static ExpressionUIStateWrapperFactory Text { get; } = new TextExpressionUIStateWrapperFactory();
		public static GridExpressionUIStateWrapperFactory Grid { get; } = new GridExpressionUIStateWrapperFactory();
		public static MatrixExpressionUIStateWrapperFactory Matrix { get; } = new MatrixExpressionUIStateWrapperFactory();
		/// <summary>
		/// Static initializers run in textual order, so Matrix, Text and WrappedGrid must stay
		/// declared above the properties that use them; otherwise null would be passed in.
		/// </summary>
		public static ExpressionUIStateWrapperFactory WrappedGrid { get; } =
			new SingletonRowWrappingExpressionUIStateWrapperFactory(Matrix);
		public static RowExpressionUIStateWrapperFactory TextRow { get; } = new RowExpressionUIStateWrapperFactory(Text);
		public static ExpressionUIStateWrapperFactory WrappedGridOrText { get; } = 
			new CompoundExpressionUIStateWrapperFactory(
				WrappedGrid,
				Text
			);
		public static ExpressionUIStateWrapperFactory FlexibleRow { get; } = new RowExpressionUIStateWrapperFactory(WrappedGridOrText);
		public static ExpressionUIStateWrapperFactory CalculatorDisplayAnswer { get; } =
			new CompoundExpressionUIStateWrapperFactory(
				WrappedGrid,
				FlexibleRow,
				Text,
				ExpressionUIStateFactories.NoExpressionErrorFactory);
		public static ConstantExpressionUIStateFactory NoExpressionErrorFactory =
			ExpressionUIStateFactories.NoExpressionErrorFactory;
		public static NailedExpressionUIStateWrapperFactory Nailed { get; } = new NailedExpressionUIStateWrapperFactory();
	}
}
