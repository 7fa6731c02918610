/*
 * Base for drawers of one model type, where subclasses supply drawing and measuring.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public abstract class ModelDrawer<TModel> : IModelDrawer<TModel>
		where TModel : IDrawerModel
	{
		public abstract bool DrawImplementation(GraphicsContext g, RectangleF rect, TModel model);

		public abstract SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, TModel model);

		/// <summary>
		/// Returns the passed rectangle, so a drawer that paints outside it must override this to
		/// report the larger area.
		/// </summary>
		public virtual RectangleF GetDrawingBoundsImplementation(RectangleF available, TModel model)
		{
			return available;
		}
	}
}
