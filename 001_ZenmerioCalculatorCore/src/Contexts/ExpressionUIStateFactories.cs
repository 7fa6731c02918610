/*
 * Holds shared token-to-state factory instances created once at type initialization: text,
 * calculator top level, matrix, and a constant factory for the no-expression error state.
 */
using Zenmerio.Common;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public static class ExpressionUIStateFactories
    {
        #region Public static properties

        public static TextExpressionUIStateFactory Text { get; } = new TextExpressionUIStateFactory();
        public static HackishCalculatorTopLevelExpressionUIStateFactory CalculatorTopLevel { get; } = new HackishCalculatorTopLevelExpressionUIStateFactory();
        public static MatrixExpressionUIStateFactory Matrix { get; } = new MatrixExpressionUIStateFactory();

        /// <summary>
        /// Unlike the others, this is a public field rather than a get-only property, so it can be
        /// reassigned. ExpressionUIStateWrapperFactories takes its value when that class
        /// initializes.
        /// </summary>
        public static ConstantExpressionUIStateFactory NoExpressionErrorFactory
            = new ConstantExpressionUIStateFactory(TextExpressionUIState.NoExpressionError);

        #endregion Public static properties
    }
}
