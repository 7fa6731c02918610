/*
 * Model for an image taken from a resource provider, with an optional requested size and
 * aspect-ratio lock. Each Resolve method asks the family for the image overload of GetDrawer and
 * forwards the call to that drawer with this model.
 */
using Zenmerio.Common.Resources;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class ImageDrawerModel : DrawerModel
	{
        public bool LockAspectRatio { get; set; }
        public SizeF RequestedSize { get; set; }
		public string BitmapPath { get; set; }
		public ResourceProvider ResourceProvider { get; set; }

		public ImageDrawerModel(string path, ResourceProvider provider, SizeF requestedSize = default(SizeF), bool lockAspectRatio = true)
		{
			BitmapPath = path;
			ResourceProvider = provider;
            RequestedSize = requestedSize;
            LockAspectRatio = lockAspectRatio;
			// Runs on every construction, so loading is requested when the model is built, not
			// when it is first drawn.
			Bitmap.LoadAllBitmapVersions(provider, path, BitmapLoadStyleArrays.AsyncOnly);
		}

		public override bool IsText()
		{
			return false;
		}

		public override bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			// Since this is statically an ImageDrawerModel, the ImageDrawerModel overload of
			// GetDrawer is chosen at compile time.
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
