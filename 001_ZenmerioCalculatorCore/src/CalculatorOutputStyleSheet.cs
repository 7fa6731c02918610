using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	class CalculatorOutputStyleSheet : ExpressionStyleSheet
	{
		/// <summary>
		/// Output adds no padding around non-matrix content.
		/// </summary>
		public override ThicknessF GetNonMatrixPadding(IStylable target, IStylable provider)
		{
			return ThicknessF.Zero;
		}

		/// <summary>
		/// The arguments are passed to the base in the order received, background first.
		/// </summary>
		public CalculatorOutputStyleSheet(Color background, Color foreground)
			: base(background, foreground)
		{
		}

		/// <summary>
		/// The answer is drawn at the row's right, where a tap on the row takes it (the input is left-aligned).
		/// </summary>
		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Right;
		}

		/// <summary>
		/// Output text may shrink to 90% of its size, the same as input.
		/// </summary>
		public override float GetSingleLineTextShrinkRatio(IStylable target, IStylable provider)
		{
			return .9f;
		}

	}
}
