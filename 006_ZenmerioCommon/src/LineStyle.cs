/*
 * Turns a line stroke width setting into a width in screen units and applies that width, with the
 * line colour, to a graphics context. The width is ScreenInch times a proportion times 1.12 raised
 * to the setting, and never less than 1. Graphed functions use a proportion of 0.01 that grows
 * with the square root of the diagonal beyond 10 inches. An optional multiplier then scales the
 * width.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
	public class LineStyle
	{
		public int StrokeWidthSetting { get; set; }

		public Color StrokeColor { get; set; }
		public static float GraphedFunctionStrokeWidthForSetting(int userSetting) {
			return ProportionalFloatMinimum1 (GraphedFunctionStrokeWidthProportion, userSetting, round: false, canShrink: true);
		}
		/// <summary>
		/// For example, with ScreenInch 160, proportion 0.01 and setting 2, the width is 160 * 0.01
		/// * 1.2544 = 2.007, which rounds to 2 when round is set. Negative settings become 0 unless
		/// canShrink is true.
		/// </summary>
		public static float ProportionalFloatMinimum1(float proportion, int userSetting, bool round=true, bool canShrink = false) {
			var screen = Screen.MainScreen.ScreenInch;
			if (userSetting < 0 && ! canShrink) {
				userSetting = 0;
			}
			double factor = Math.Pow(1.12, userSetting);
			double inverse = screen * proportion * factor;
			float result;
			if (round) {
				result = DoubleAdditions.RoundToInt(inverse);
			} else {
				result = (float)inverse;
			}
			if (result < 1) {
				result = 1;
			}
			return result;
		}
		public static float GraphedFunctionStrokeWidthProportion
		{
			get
			{
				var diagonal = Screen.MainScreen.InchesDiagonal;
				var result = 0.01f;
				// For example, a 40 inch diagonal doubles the proportion to 0.02, because sqrt(40
				// / 10) = 2.
				if (diagonal > 10)
				{
					// A much larger screen presumably goes with a variation in distance from the user screen,
					// so increase stroke width accordingly
					result *= (float) Math.Sqrt(diagonal / 10);
				}
				return result;
			}
		}

		public LineStyle (int strokeWidthSetting, Color strokeColor)
		{
			StrokeWidthSetting = strokeWidthSetting;
			StrokeColor = strokeColor;
		}
	}

	public static class GraphLineStyleAdditions
	{
		public static float GetStrokeWidth(this LineStyle style, IGetWidthMultiplier getMultiplier)
		{
			var strokeWidth = LineStyle.GraphedFunctionStrokeWidthForSetting(style.StrokeWidthSetting);
			if (getMultiplier != null)
			{
				var multiplier = getMultiplier.GetWidthMultiplier();
				// A zero or negative multiplier is treated as 1, so it never zeroes or flips the
				// width.
				if (multiplier <= 0)
				{
					multiplier = 1;
				}
				strokeWidth *= multiplier;
			}
			return strokeWidth;
		}
		public static void PrepareGraphicsContext (this LineStyle style, GraphicsContext g, IGetWidthMultiplier getMultiplier)
		{
			var strokeWidth = style.GetStrokeWidth(getMultiplier);
			g.SetStrokeWidth (strokeWidth);
			var color = style.StrokeColor;
			g.SetColor(color);
		}
	}
}
