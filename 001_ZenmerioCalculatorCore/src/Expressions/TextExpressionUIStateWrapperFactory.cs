/*
 * Builds a plain text UI state from a wrapper's display string. The string is formatted with the
 * window's number display settings after applying the wrapper's own overrides. The text is
 * coloured as a matrix pivot entry when the wrapper carries a true IsPivot attribute.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Uses the display string of the wrapper.
    /// </summary>
    internal class TextExpressionUIStateWrapperFactory : ExpressionUIStateWrapperFactory
    {
        public override IExpressionUIState FromWrapper(IWrapper wrapper,IGetWindowModel window)
        {
            // A null wrapper still gets a text state, showing this fallback message, rather than
            // null.
            var symbol = "Old data? If a regular event, please report";
            if (wrapper != null)
            {
                var complexPayload = wrapper.ComplexPayload;
                var settings = window.GetNumberDisplaySettingsViaWM().ApplyOverrides(wrapper);
                symbol = wrapper.DisplayStringWithSettings(settings);
            }

            var ret = TextExpressionUIStates.Create(symbol, 0, false);
            if (wrapper != null)
            {
                // Comparing with true treats missing attributes or a null answer as not a pivot.
                if (wrapper.GetAttributes(false)?.HandleGetBoolAttribute("IsPivot") == true)
                {
                    ret.SetStyleSheet( CalculatorStyleSheets.TextColorOnly(CalculatorColors.MatrixPivotEntry));
                }
            }
            return ret;
        }
    }
}
