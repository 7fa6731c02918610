/*
 * Helpers that fetch an element's drawer and model, then either draw or measure it.
 */
using Zenmerio.Common.Debugging;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public static class DrawerStatics
	{
		public static void LocalDraw<TModel>(GraphicsContext g, IDrawerElement<TModel> element)
		where TModel : IDrawerModel
		{
			var drawer = element.GetDrawer();
			var model = element.GetSpecificDrawerModel();
			// The rectangle is built from the internal arranged size alone, and no offset is
			// applied here.
			var rect = (element.InternalArrangedSize()).ToRectangleF();
			drawer.Draw(g, rect, model);
		}

		public static SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren<TModel>(SizeF internalAvailable, IDrawerElement<TModel> element)
			where TModel : IDrawerModel
		{
			var drawer = element.GetDrawer();
			var myModel = element.GetSpecificDrawerModel();
			var selfMeasured = default(SizeF);
			// When ReturningNullCheck on the drawer is false, the drawer is skipped and an empty
			// (0, 0) size is returned.
			if (drawer.ReturningNullCheck())
			{
				selfMeasured = drawer.DoUnadjustedMeasure(internalAvailable, myModel);
			}
			return selfMeasured;
		}
	}
}
