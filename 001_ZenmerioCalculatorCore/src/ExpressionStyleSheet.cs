/*
 * Gives dataset grid cells a fixed look. Cells flagged TopRow are centred and all others are
 * right-aligned. Every cell uses the text-grid font with black text on white, whatever target
 * state is passed in.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
	public class DatasetStyleSheet : ExpressionStyleSheet
	{
		public DatasetStyleSheet(bool topRow)
		{
			this.TopRow = topRow;
		}

		public bool TopRow { get; set; }

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(
			AbstractExpressionUIState target)
		{
			// TopRow has a public setter, so the alignment follows its value at the time of each
			// call, not the value given to the constructor.
			var result = this.TopRow
				? HorizontalAlignmentEnum.Center
				: HorizontalAlignmentEnum.Right;
			return result;
		}

		public override PCLFont GetFontQ(AbstractExpressionUIState target)
		{
			return Graphics.PCLFonts.TextGridFont;
		}

		public override Color? GetBackgroundColorQ(AbstractExpressionUIState taget)
		{
			return Color.White;
		}

		public override Color? GetTextColorQ(AbstractExpressionUIState target)
		{
			return Color.Black;
		}
	}

		#region Constructors
		#endregion
		#region Overrides
		#endregion
}
