/*
 * Supplies a horizontal-line drawer whose stroke width is derived from the width setting held in
 * the drawer model. Its stroke color is taken from the user expression store.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public class CalculatorGraphSettingHorizontalLineDrawer : HorizontalLineDrawer
    {
        public CalculatorGraphSettingHorizontalLineDrawer()
        {
        }

        public override float GetStrokeWidth(HorizontalLineDrawerModel state)
        {
            int lineWidthInput = state.WidthInput;
            // The model's integer width setting is not used as a pixel width directly; the line
            // style helper converts it to the float stroke width.
            float strokeWidth = LineStyle.GraphedFunctionStrokeWidthForSetting(lineWidthInput);
            return strokeWidth;
        }

        public override Color GetStrokeColor(HorizontalLineDrawerModel state)
        {
            // The color does not depend on the model; every call asks the store for the equation
            // color with arguments null and 0.
            var color = Expressions.UserExpressionStore.UserEquationColor(null, 0);
			return color;
        }
    }
}
