/*
 * Draws a back button as a square arrow bitmap at the left of its arranged area, then a filled bar
 * out to the right edge, with the text drawn over both. Text padding scales with the point size of
 * the button's font, or with the platform base font size when there is no text or font.
 */
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	public class BackButtonElement : ButtonElement
	{
		public BackButtonElement (IElement parent, ButtonModel model)
			: base (parent, model, ButtonMeasureStrategies.TextOrImage)
		{
		}

		/// <summary>
		/// The arrow fills a square whose side is the arranged height. The bar starts one unit
		/// before that square ends and is one unit wider, so the two overlap by one unit. For a 100
		/// by 30 area, the arrow covers x 0 to 30 and the bar covers x 29 to 100.
		/// </summary>
		void DrawBackgroundArrow (GraphicsContext g)
		{
			SizeF arrangedSize = Arranged.Size;
			float landScapeHeight = arrangedSize.Height;
			string path = "TitleBar.BackArrow";
			ThicknessF nonStretch = default (ThicknessF);
			var drawRect = new RectangleF (0, 0, landScapeHeight, landScapeHeight);
			PlatformDrawNinePatchBitmap(g, path, drawRect, nonStretch);
			var rect1 = new RectangleF (
				landScapeHeight - 1, 0, arrangedSize.Width + 1 - landScapeHeight, landScapeHeight
			);
			Color barColor = TitleBarResourcePaths.BackArrowColor;
			g.DrawFilledRectangleSetsStrokeWidth(rect1, barColor);
		}

		public override ThicknessF GetTextPadding ()
		{
			var proportion = 0.4f;
			var horizontalPaddingRatio = 0.06f;
			var verticalPaddingRatio = 0.06f;
			float horizontalPadding, verticalTopPadding, verticalBottomPadding;
			var barHeight = (AttributedText?.GetFont()?.GetPointSize())
				?? WJOperatingSystem.Current.BaseFontSize();
			// For a 20 point font, the horizontal padding is 20 * 0.4 = 8 and the top padding is
			// 20 * 0.06 = 1.2 before MultiplyAndRound rounds them.
			horizontalPadding = barHeight.MultiplyAndRound (proportion);
			verticalTopPadding = barHeight.MultiplyAndRound (verticalPaddingRatio);
			verticalBottomPadding = barHeight.MultiplyAndRound (horizontalPaddingRatio);
			return new ThicknessF (horizontalPadding, verticalTopPadding, verticalBottomPadding, verticalTopPadding);
		}

		public override RectangleF AdjustRectByFudgeFactor (RectangleF rect)
		{
			return rect; // No fudge factor needed in iPad title bar code
		}

		/// <summary>
		/// The background goes first so that the text is painted on top of the arrow and the bar.
		/// </summary>
		public override void LocalDraw (GraphicsContext g)
		{
			DrawBackgroundArrow (g);
			DrawText(g);
		}
	}
}
