/*
 * Draws and measures a text expression purely from its UI state. The drawer has no fields, so the
 * single shared instance in StatelessExpressionDrawers.Text can serve every caller. Both paths use
 * a font-dependent cursor fudge width from WJOperatingSystem. Measuring adds the fudge to the text
 * width, and drawing takes it back off the rectangle. A rectangle of the measured width therefore
 * lays the text out in at least its own bounding width.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics.Expressions
{
	public abstract class StatelessExpressionDrawer<TExpressionUIState>:
		IStatelessDrawer<TExpressionUIState>
			where TExpressionUIState: AbstractExpressionUIState
	{
		public abstract void Draw(GraphicsContext g, RectangleF rect,
			TExpressionUIState state);
	}

	public class StatelessTextExpressionDrawer :
		StatelessExpressionDrawer<TextExpressionUIState>
	{
		public StatelessTextExpressionDrawer()
		{


		}

		public float GetCursorFudge(TextExpressionUIState state)
		{
			var font = state.Font;
			var result = WJOperatingSystem.CursorPositioningFudgeFactor(font);
			return result;
		}
		
		#region IStatelessDrawer Interface

		public override void Draw(GraphicsContext g, RectangleF rect,
			TextExpressionUIState state)
		{
			var attributed = state.GetAttributedText();
			var rectSize = rect.Size;
			var fudge = GetCursorFudge(state);
			// Only the width is reduced; the height and origin of the given rectangle are used
			// unchanged.
			var actualSize = new SizeF(rectSize.Width - fudge,
				rectSize.Height);
			var origin = new PointF(rect.X, rect.Y);
			var textRect = new RectangleF(origin,actualSize);
			g.DrawTextFoo(attributed, textRect);
		}

		public SizeL DoUnadjustedMeasure(SizeF internalAvailable,
			TextExpressionUIState state)
		{
			var measuredWidth = internalAvailable.Width;

			var font = state.Font;
            var ts = WJOperatingSystem.TS;
			var fudge = GetCursorFudge(state);
			var attributed = state.GetAttributedText();
			var calculatedWidth = ts.BoundingWidth(attributed);
			// Example: a bounding width of 40.2 with a fudge of 2 gives Ceiling(42.2) = 43. If
			// only 30 is available, the Min below clips the width to 30.
			var calculatedWidthFloat = (float) System.Math.Ceiling(calculatedWidth+fudge);
			var actualMeasuredWidth = System.Math.Min(internalAvailable.Width,
				calculatedWidthFloat);
			// The height is measured at the clipped width, so a narrow space can wrap the text
			// onto more lines and make it taller.
			var contentHeight = ts.BoundingHeight(attributed, false,
				actualMeasuredWidth);
			var rawAscent = ts.RawAscent(font);
			var rawDescent = ts.RawDescent(font);
			var padding = state.Padding;
			var paddingVertical = padding.Top + padding.Bottom;
			// The height is at least ascent plus descent plus vertical padding, even for short or
			// empty text. Example: ascent 12, descent 4, padding 2 and 2 gives 20. Wrapped content
			// 30 high raises it to 34.
			var renderingHeight = (rawAscent + rawDescent + paddingVertical).RoundToFloat();
			if (contentHeight + paddingVertical > renderingHeight)
			{
				renderingHeight = contentHeight + paddingVertical;
			}
			var result = new SizeL(actualMeasuredWidth, renderingHeight);
			return result;
		}

		#endregion
	}

	public static class StatelessExpressionDrawers
	{

		public static StatelessTextExpressionDrawer Text { get; } =
			new StatelessTextExpressionDrawer();
	}
}
