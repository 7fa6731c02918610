using System;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// This the way to generate TextExpressionUIState.  Implementation classes that inherit from ExpressionUIStateFactory are used by ExpressionElementFactory
    /// to generate data that the ExpressionElements use to draw.
    /// </summary>
    internal class TextExpressionUIStates : ExpressionUIStateFactory<TextExpressionUIState>
    {
        public TextExpressionUIStates()
        {
        }
        
        /// <summary>
        /// Creates an empty TextExpressionUIState.
        /// </summary>
        public static TextExpressionUIState CreateEmpty(bool editing = false)
        {
            // An empty text with the cursor at index 0, so the cursor sits at the start of the
            // empty content.
            TextExpressionUIState retval = Create(string.Empty, 0, editing);
            return retval;
        }

        /// <summary>
        /// Returns a TextExpressionUIState from content text, recycling recycleMe if it is given.
        /// </summary>
        public static TextExpressionUIState Create(string text, Func<int> cursorIndexGetter, bool editing, TextExpressionUIState recycleMe = null, bool copyable = true)
        {
            // When recycleMe is given, it is reset in place and returned, so callers holding it
            // see the new text and cursor.
            if (recycleMe == null)
            {
                recycleMe = new TextExpressionUIState(text, cursorIndexGetter, editing, copyable);
            }
            else
            {
                // Setup overwrites every field, including copyable, so a recycled state keeps
                // nothing from its earlier use.
                recycleMe.Setup(text, cursorIndexGetter, editing, copyable);
            }
            return recycleMe;
        }

        /// <summary>
        /// Returns a TextExpressionUIState from content text, recycling recycleMe if it is given.
        /// </summary>
        public static TextExpressionUIState Create(string text, int cursorIndex, bool editing, TextExpressionUIState recycleMe = null, bool copyable = true)
        {
            // The cursor index is captured once in a closure, so this state's cursor never moves
            // unless Setup is called again.
            return Create(text, () => cursorIndex, editing, recycleMe, copyable);
        }

        /// <summary>
        /// Returns a new TextExpressionUIState from a provided token.
        /// </summary>
        public override TextExpressionUIState SpecificFromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, TextExpressionUIState recycleMe = null)
        {
            // Tokens that are not TokenExpressions have no cursor mapping, so their cursor stays
            // at display index 0.
            TokenExpression te = token as TokenExpression;
            string displayContent = token.GetDisplayString(window);
            int cursorIndex = 0;
            if (te != null)
            {
                // Converts the logical cursor index, or the override when one is given, into an
                // index in the display string.
                cursorIndex = te.CursorDisplayIndex(window, cursorLogicalIndexOverride);
            }
            var retval = Create(displayContent, cursorIndex, editing, recycleMe);
            return retval;
        }

        /// <summary>
        /// Returns the UIState that we use (at present) whenever anything goes wrong... which we hope to never happen.
        /// </summary>
        public static TextExpressionUIState NoExpressionError
        {
            // Built once at type initialization and shared, so any caller that recycles this
            // instance changes it for every user.
            get;
        } = TextExpressionUIStates.Create("Old data? If a regular event, please report", 0, false);

        /// <summary>
        /// A version of te that displays only a constant (which may be copyable or not... pass the value to copyable in the third parameter.)
        /// </summary>
        public static TextExpressionUIState Constant(string text, TextExpressionUIState recycleMe = null, bool copyable = true)
        {
            // Constants are never in editing mode and always put the cursor at 0.
            TextExpressionUIState retval = Create(text, 0, false, recycleMe, copyable);
            return retval;
        }

        /// <summary>
        /// Constant for any kind of state: a recycle candidate that is not a text state is dropped
        /// and a new state is made.
        /// </summary>
        public static TextExpressionUIState ConstantFromAbstract(string text, IExpressionUIState recycleMe = null, bool copyable = true)
        {
            TextExpressionUIState actual = recycleMe as TextExpressionUIState;
            return Constant(text, actual, copyable);
        }
    }
}
