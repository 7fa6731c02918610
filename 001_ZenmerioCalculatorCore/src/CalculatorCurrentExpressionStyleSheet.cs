/*
 * Style sheet for the current expression. It keeps the colours given to the base, right-aligns
 * text, and takes its font from CommonFonts.CurrentExpressionFont, passing the scale through; the
 * scale is NaN by default.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	class CalculatorCurrentExpressionStyleSheet : ExpressionStyleSheet
	{
		public CalculatorCurrentExpressionStyleSheet(Color textColor, Color backgroundColor)
			: base(textColor, backgroundColor)
		{
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Right;
		}

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return CommonFonts.CurrentExpressionFont(scale);
		}
	}
}
