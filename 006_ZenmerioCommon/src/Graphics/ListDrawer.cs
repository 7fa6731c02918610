/*
 * Draws a list model by handing each child to a family drawer and laying the children out with a
 * measure strategy. Measuring sizes each child alone and then combines the sizes. Drawing and
 * bounds both rebuild the layout, measure and arrange it, then use each child's arranged rectangle
 * shifted by the list's location.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics.MeasureFamily;

namespace Zenmerio.Common.Graphics
{
	public class ListDrawer : IModelDrawer<ListDrawerModel>
	{
		public MeasureFamilyFromFunctions Measurer { get; set; }
		public FamilyDrawer Family { get; set; }

		public ListDrawer(FamilyDrawer family, MeasureFamilyFromFunctions measurer)
		{
			Family = family;
			Measurer = measurer;
		}

		public SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, ListDrawerModel model)
		{
			var bounds = new List<SizeF>();
			var factory = Family;

			foreach(var model2 in model.Children){
				
				// Each child gets the whole available size, not what earlier children left over,
				// and the combiner decides how the sizes add up.
				var bounds2 = factory.DoUnadjustedMeasure(internalAvailable, model2);
				bounds.Add(bounds2);
			}
			return Measurer.Combiner(internalAvailable, bounds);
		}

		public bool DrawImplementation(GraphicsContext g, RectangleF rect, ListDrawerModel model)
		{
			var family = Family;
			var children = model.GetLayoutNodes(family);
			var parentNode = new DrawerModelLayoutNode<IDrawerModel, GenericLayoutNode>(family, model, new GenericLayoutNode());
			parentNode.LayoutNode.Children = children.ToSafeList<ILayoutNode>();
			// Layout, MeasureChildren and then UnadjustedArrangeChildren must all run before the
			// loop, which reads each child's arranged rectangle.
			parentNode.LayoutNode.Layout(rect);
			var measurer = Measurer;
			measurer.MeasureChildren(parentNode, rect.Size);
			measurer.UnadjustedArrangeChildren(rect.Size, parentNode, children);
			foreach (var childNode in children)
			{
				// Arranged rectangles are relative to the list, so a child arranged at (0, 30) in
				// a list at (10, 20) draws at (10, 50).
				var spacedArranged = childNode.GetArranged().Plus(rect.Location);
				family.Draw(g, spacedArranged, childNode);
			}
			// Returns true whatever the children's draw calls return.
			return true;
		}

		public RectangleF GetDrawingBoundsImplementation(RectangleF available, ListDrawerModel model)
		{
			var family = Family;
			var children = model.GetLayoutNodes(family);
			var parentNode = new DrawerModelLayoutNode<IDrawerModel, GenericLayoutNode>(family, model, new GenericLayoutNode());
			parentNode.LayoutNode.Children = children.ToSafeList<ILayoutNode>();
			parentNode.LayoutNode.Layout(available);
			var measurer = Measurer;
			measurer.MeasureChildren(parentNode, available.Size);
			measurer.UnadjustedArrangeChildren(available.Size, parentNode, children);
			// Starts from the NaN rectangle and unions in each child's bounds, so with no children
			// the NaN rectangle itself is returned.
			var toReturn = RectangleFAdditions.NaN;
			foreach (var childNode in children)
			{
				var spacedArranged = childNode.GetArranged().Plus(available.Location);
				var newBounds = family.GetDrawingBounds(spacedArranged, childNode);
				toReturn = RectangleFAdditions.UnionNanAware(toReturn, newBounds);
			}
			return toReturn;
		}
	}
}
