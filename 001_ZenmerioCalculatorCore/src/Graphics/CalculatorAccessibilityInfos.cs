/*
 * Builds a spoken label for an equation by reading each side's accessibility label and joining
 * them with " equals ". For example, sides labelled "x" and "5" give "x equals 5".
 */
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Graphics
{
    public static class CalculatorAccessibilityInfos
    {
        public static AccessibilityInfo Equation(IExpressionUIState left, IExpressionUIState right)
        {
            string leftLabel = left.GetAccessibilityInfo().GetAccessibilityLabel();
            string rightLabel = right.GetAccessibilityInfo().GetAccessibilityLabel();

            return AccessibilityInfos.Label(leftLabel + " equals " + rightLabel);
        }
    }
}
