/*
 * Builds the calculator's top-level display state from a token. It tries a matrix grid first and
 * falls back to a text state. When no state comes out or an exception is thrown, it falls back
 * again to the constant no-expression error state. The result is then wrapped in a one-item list
 * when its state type asks for it. FromToken runs these two steps in that order.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class HackishCalculatorTopLevelExpressionUIStateFactory
    : ExpressionUIStateFactory
    {
        #region Methods

        /// <summary>
        /// Do not call directly; hack just to get better display for Transpose, etc.
        /// </summary>
        public static AbstractExpressionUIState WrapIfNeeded(AbstractExpressionUIState childState)
        {
            AbstractExpressionUIState ret = childState;
            // A null state is passed through unwrapped. Otherwise ShouldWrap on the state type
            // decides whether to wrap it as a single-item ExpressionUIStateList.
            if (childState != null)
            {
                ExpressionUIStateType type = childState.StateType;
                bool shouldWrap = type.ShouldWrap();
                if (shouldWrap)
                {
                    ret = new ExpressionUIStateList(childState);
                }
            }
            return ret;
        }

        /// <summary>
        /// Do not call directly; hack just to get better display for Transpose, etc.
        /// </summary>
        public static AbstractExpressionUIState UnwrappedFromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null)
        {
            AbstractExpressionUIState ret = null;
            if (token != null)
            {
                try
                {
                    TokenExpression tokenExpression = token as TokenExpression;
                    ExpressionUIStateFactory matrixFactory = ExpressionUIStateFactories.Matrix;
                    // A token that isn't a TokenExpression reaches the matrix factory as null. The
                    // matrix factory returns null for it, so such a token goes straight to the
                    // text fallback.
                    ret = matrixFactory.FromToken(tokenExpression, editing);
                    if (ret == null)
                    {
                        string displayString = token.DisplayStringFoo;
                        int cursorDisplayIndex = 0;
                        if (tokenExpression != null)
                        {
                            // These are the same steps as
                            // TextExpressionUIStateFactory.SpecificFromToken. Tokens that aren't a
                            // TokenExpression keep cursor index 0.
                            cursorDisplayIndex = tokenExpression.CursorDisplayIndex(cursorLogicalIndexOverride);
                        }
                        ret = new TextExpressionUIState(displayString, cursorDisplayIndex, editing);
                    }
                }
                catch (Exception)
                {
                    // We combine with "No Expression Error" error case.
                }
            }
            if (ret == null)
            {
                // The error state is built with editing false, whatever the caller asked. This
                // path also covers a null token.
                ret = ExpressionUIStateFactories.NoExpressionErrorFactory.FromToken(token, false);
            }
            return ret;
        }

        public override AbstractExpressionUIState FromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null)
        {
            AbstractExpressionUIState unwrapped = UnwrappedFromToken(token, editing, cursorLogicalIndexOverride);
            AbstractExpressionUIState ret = WrapIfNeeded(unwrapped);
            return ret;
        }

        #endregion Methods
    }
}
