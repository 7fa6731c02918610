/*
 * Carries a line's width setting and colour, read once from a LineStyle when built, for a sample
 * line in a list item. Each Resolve method asks the FamilyDrawer for this model's drawer and hands
 * itself over, so that drawer does the measuring, bounds and drawing.
 */
using System.Drawing;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// A sample line of a given width setting and colour, as shown in a line-width setting row.
	/// </summary>
	public class HorizontalLineDrawerModel : DrawerModel
	{
		public int WidthInput { get; set; }

		public Color LineColor { get; set; }

		public HorizontalLineDrawerModel(LineStyle lineStyle)
		{
			// Both values are read here only, so later changes to the LineStyle do not reach this
			// model.
			WidthInput = lineStyle.StrokeWidthSetting;
			LineColor = lineStyle.StrokeColor;
			SetStyleSheet(StyleSheets.ListItem);
		}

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
	}
}
