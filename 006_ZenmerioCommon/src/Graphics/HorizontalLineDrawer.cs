using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Draws a horizontal line across the middle of its rectangle, in the stroke width the
	/// model's width setting gives (as for graphed functions).
	/// </summary>
	public class HorizontalLineDrawer : ModelDrawer<HorizontalLineDrawerModel>
	{
		public virtual float GetStrokeWidth(HorizontalLineDrawerModel model)
		{
			return LineStyle.GraphedFunctionStrokeWidthForSetting(model.WidthInput);
		}

		public virtual Color GetStrokeColor(HorizontalLineDrawerModel model)
		{
			return model.LineColor;
		}

		/// <summary>
		/// The whole available width (one centimetre when that is unbounded or NaN), and the
		/// stroke width rounded up as height.
		/// </summary>
		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, HorizontalLineDrawerModel model)
		{
			var width = internalAvailable.Width;
			if (!width.IsFinite() || width >= float.MaxValue)
			{
				width = Screen.MainScreen.ScreenCM(1, true);
			}
			var height = FloatAdditions.RoundUpToInt(GetStrokeWidth(model));
			return new SizeF(width, height);
		}

		public override bool DrawImplementation(GraphicsContext g, RectangleF rect, HorizontalLineDrawerModel model)
		{
			var y = rect.ProportionalY(0.5f);
			g.SetColor(GetStrokeColor(model));
			g.SetStrokeWidth(GetStrokeWidth(model));
			g.DrawLine(rect.Left, y, rect.Right, y);
			return true;
		}
	}
}
