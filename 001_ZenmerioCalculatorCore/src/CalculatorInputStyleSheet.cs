/*
 * Style sheet for the input line. It left-aligns text and shrinks single-line text by a ratio of
 * 0.9. It adds padding only when target and provider are the same object. A target whose IGetText
 * text is longer than 100 characters gets a slightly different text colour.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	class CalculatorInputStyleSheet : ExpressionStyleSheet
	{
		public override Color? GetTextColorQ(IStylable target, IStylable provider)
		{
			var result = base.GetTextColorQ(target, provider);
			// A null base colour is returned unchanged, so only a set colour is ever tinted.
			if (result.HasValue)
			{
				var asText = target as IGetText;
				if (asText != null)
				{
					if (asText.GetText().SafeLength() > 100)
					{
						result = result.Value.ToSlightlyDifferentColor();
					}
				}
			}
			return result;
		}

		public CalculatorInputStyleSheet(Color textColor, Color backgroudColor)
			: base(textColor, backgroudColor)
		{
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Left;
		}

		public override ThicknessF GetNonMatrixPadding(IStylable target, IStylable provider)
		{
			// Nested targets styled through another provider get zero padding, so the padding
			// applies once, around the outer element.
			if (target == provider)
			{
				return ThicknessF.ProportionalThicknessCM(.06f, 0);
			}
			else
			{
				return ThicknessF.Zero;
			}
		}

		public override float GetSingleLineTextShrinkRatio(IStylable target, IStylable provider)
		{
			return .9f;
		}

	}
}
