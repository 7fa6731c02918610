/*
 * Measures and draws a filled dot whose radius comes from the model's radius input, converted from
 * centimetres to main-screen units.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class DotDrawer : ModelDrawer<DotDrawerModel>
	{
		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, DotDrawerModel state)
		{
			var radius = GetDotRadius(state);
			// Measuring rounds the radius up, so 3.2 becomes 4 and the box 8 by 8. Drawing uses
			// the unrounded radius, so the dot fits inside that box.
			radius = FloatAdditions.RoundUpToInt(radius);
			return new SizeF(2 * radius, 2 * radius);
		}

		public virtual float GetDotRadius(DotDrawerModel model)
		{
            var cm = DotStatics.DotRadiusCM(model.RadiusInput);
			var converted = Screen.MainScreen.ScreenCM(cm);
            return converted;
		}

		public virtual Color GetStrokeColor(DotDrawerModel model)
		{
			return model.DotColor;
		}

		public override bool DrawImplementation(GraphicsContext g, RectangleF rect, DotDrawerModel state)
		{
			var center = rect.Center();
			var radius = GetDotRadius(state);
			var strokeColor = state.DotColor;
			g.DrawFilledCircle(center, radius, strokeColor);
			return true;
		}

	}
}
