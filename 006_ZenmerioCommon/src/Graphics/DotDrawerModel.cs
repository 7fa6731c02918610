/*
 * Holds a dot's radius input and color. Each Resolve method asks the FamilyDrawer for the drawer
 * matching this model and calls that drawer's implementation with this model. Drawing, measuring
 * and bounds all come from that drawer.
 */
using System.Drawing;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
	public class DotDrawerModel : DrawerModel
	{
		public int RadiusInput { get; set; }

		public Color DotColor { get; set; }

		public override bool IsText()
		{
			return false;
		}

		public override bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DrawImplementation(g, rect, this);
		}

		public override SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DoUnadjustedMeasureImplementation(available, this);
		}

		public override RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).GetDrawingBoundsImplementation(available, this);
		}

		public DotDrawerModel(int widthInput, Color color)
		{
			// widthInput is kept as RadiusInput, which DotDrawer turns into centimetres through
			// DotStatics.DotRadiusCM.
			this.RadiusInput = widthInput;
			this.DotColor = color;
			this.SetStyleSheet(StyleSheets.ListItem);
		}
	}
}
