/*
 * Builds shared wrapper-to-state factories by composing a few base ones: a grid, plain text, rows
 * of either, and the chain used to display an answer.
 */
using Zenmerio.Common;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public static class ExpressionUIStateWrapperFactories
    {
        #region Public static properties

        public static ExpressionUIStateWrapperFactory Text { get; } = new TextExpressionUIStateWrapperFactory();
        public static GridExpressionUIStateWrapperFactory Grid { get; } = new GridExpressionUIStateWrapperFactory();

        /// <summary>
        /// Singleton wrapping yields null whenever Grid does.
        /// </summary>
        public static ExpressionUIStateWrapperFactory WrappedGrid { get; }
            = new SingletonRowWrappingExpressionUIStateWrapperFactory(Grid);

        public static RowExpressionUIStateWrapperFactory TextRow { get; } = new RowExpressionUIStateWrapperFactory(Text);

        /// <summary>
        /// Grid is tried before Text. Because Text always returns a state, this pair never yields
        /// null.
        /// </summary>
        public static ExpressionUIStateWrapperFactory GridOrText { get; }
            = new CompoundExpressionUIStateWrapperFactory(Grid, Text);

        public static ExpressionUIStateWrapperFactory FlexibleRow { get; }
            = new RowExpressionUIStateWrapperFactory(GridOrText);

        /// <summary>
        /// Tries a grid wrapped as a one-item list, then a row of grid-or-text items, then plain
        /// text, with NoExpressionErrorFactory passed last.
        /// </summary>
        public static ExpressionUIStateWrapperFactory CalculatorDisplayAnswer { get; }
            = new CompoundExpressionUIStateWrapperFactory(WrappedGrid, FlexibleRow, Text, NoExpressionErrorFactory);

        public static ConstantExpressionUIStateFactory NoExpressionErrorFactory = ExpressionUIStateFactories.NoExpressionErrorFactory;

        #endregion Public static properties
    }
}
