/*
 * Turns an evaluated wrapper into a read-only text state using the current display settings, with
 * the cursor at 0 and editing false.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TextExpressionUIStateWrapperFactory
    : ExpressionUIStateWrapperFactory
    {
        #region Constructors

        public TextExpressionUIStateWrapperFactory()
        {
        }

        #endregion Constructors

        public override AbstractExpressionUIState FromWrapper(IWrapper wrapper)
        {
            // The fallback message covers both a null wrapper and a null display string, so this
            // factory never returns null.
            string displayString = wrapper?.DisplayStringWithCurrentSettings()
                ?? "Old data? If a regular event, please report";
            TextExpressionUIState ret = new TextExpressionUIState(displayString, 0, false);
            return ret;
        }
    }
}
