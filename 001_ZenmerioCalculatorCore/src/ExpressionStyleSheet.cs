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
		/// <summary>
		/// topRow marks the header row, which is centred; the other rows are right aligned.
		/// </summary>
		public DatasetStyleSheet(bool topRow)
		{
			this.TopRow = topRow;
		}

		public bool TopRow { get; set; }

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(
			AbstractExpressionUIState target)
		{
			var result = this.TopRow
				? HorizontalAlignmentEnum.Center
				: HorizontalAlignmentEnum.Right;
			return result;
		}

		public override PCLFont GetFontQ(AbstractExpressionUIState target)
		{
			return Graphics.PCLFonts.TextGridFont;
		}

		/// <summary>
		/// Dataset cells always draw black on white, whatever the target state.
		/// </summary>
		public override Color? GetBackgroundColorQ(AbstractExpressionUIState taget)
		{
			return Color.White;
		}

		public override Color? GetTextColorQ(AbstractExpressionUIState target)
		{
			return Color.Black;
		}
	}

	/// <summary>
	/// Input area is left aligned with no padding; other properties come from the base sheet.
	/// </summary>
	class CalculatorInputStyleSheet : ExpressionStyleSheet
	{
		public CalculatorInputStyleSheet()
		{

		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(
			AbstractExpressionUIState target)
		{
			return HorizontalAlignmentEnum.Left;
		}

		public override ThicknessF? GetPaddingQ(AbstractExpressionUIState target)
		{
			return ThicknessF.Zero;
		}
	}

	/// <summary>
	/// Output area only removes padding; alignment, font and colours come from the base sheet.
	/// </summary>
	class CalculatorOutputStyleSheet : ExpressionStyleSheet
	{
		#region Constructors

		public CalculatorOutputStyleSheet()
		{
		}

		#endregion

		#region Overrides

		public override ThicknessF? GetPaddingQ(AbstractExpressionUIState target)
		{
			return ThicknessF.Zero;
		}

		#endregion
	}

	/// <summary>
	/// Current-expression area is right aligned on a fixed opaque dark grey background with its own
	/// font.
	/// </summary>
	class CalculatorCurrentExpressionStyleSheet : ExpressionStyleSheet
	{

		public CalculatorCurrentExpressionStyleSheet()
		{
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(
			AbstractExpressionUIState target)
		{
			return HorizontalAlignmentEnum.Right;
		}

		public override Color? GetBackgroundColorQ(
			AbstractExpressionUIState taget)
		{
			return Color.FromArgb(0xFF, 0x33, 0x33, 0x33);
		}

		public override PCLFont GetFontQ(AbstractExpressionUIState target)
		{
			return Graphics.PCLFonts.CurrentExpressionFont;
		}
	}
}
