/*
 * Turns a token into a plain text display state: its DisplayStringFoo plus a cursor position, with
 * the editing flag passed through.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TextExpressionUIStateFactory
    : ExpressionUIStateFactory<TextExpressionUIState>
    {
        #region Constructors

        public TextExpressionUIStateFactory()
        {
        }

        #endregion Constructors

        #region Static methods

        /// <summary>
        /// Builds a state with an empty string and the cursor at 0.
        /// </summary>
        public static TextExpressionUIState CreateEmpty(bool editing)
        {
            TextExpressionUIState ret = new TextExpressionUIState(string.Empty, 0, editing);
            return ret;
        }

        #endregion Static methods

        public override TextExpressionUIState SpecificFromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null)
        {
            TokenExpression tokenExpression = token as TokenExpression;

            string displayString = token.DisplayStringFoo;
            int cursorDisplayIndex = 0;
            // Only a TokenExpression can supply a cursor. CursorDisplayIndex receives the
            // override, which the matrix factory sets to 0 for cells without a cursor. Any other
            // token type keeps index 0.
            if (tokenExpression != null)
            {
                cursorDisplayIndex = tokenExpression.CursorDisplayIndex(cursorLogicalIndexOverride);
            }
            TextExpressionUIState ret = new TextExpressionUIState(displayString, cursorDisplayIndex, editing);
            return ret;
        }
    }
}
