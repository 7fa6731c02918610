using System.Drawing;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Draws an ImageDrawerModel's bitmap, choosing among its versions the one the error finder
	/// rates best for the requested size, and centring it in the rectangle at screen scale.
	/// </summary>
	public class ImageDrawer : ModelDrawer<ImageDrawerModel>
	{
		public IImageVersionErrorFinder ErrorFinder { get; set; }

		public ImageDrawer(IImageVersionErrorFinder errorFinder)
		{
			ErrorFinder = errorFinder;
		}

		ImageVersion SelectVersion(ImageDrawerModel model, SizeF size)
		{
			return ImageVersionSelector.SelectImageVersion(model.ResourceProvider.CurrentAssembly, model.BitmapPath, ErrorFinder, size);
		}

		/// <summary>
		/// The requested size when the model gives one, else the chosen version's pixel size in
		/// drawing units (pixels over screen scale).
		/// </summary>
		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, ImageDrawerModel model)
		{
			if (!model.RequestedSize.IsEmpty)
			{
				return model.RequestedSize;
			}
			var version = SelectVersion(model, internalAvailable);
			if (version == null)
			{
				return SizeF.Empty;
			}
			var scale = Screen.MainScreen.Scale;
			return new SizeF(version.Size.Width / scale, version.Size.Height / scale);
		}

		/// <summary>
		/// Draws nothing, and reports false, while the bitmap is not loaded yet.
		/// </summary>
		public override bool DrawImplementation(GraphicsContext g, RectangleF rect, ImageDrawerModel model)
		{
			var version = SelectVersion(model, rect.Size);
			var bitmap = version == null ? null : Bitmap.GetLoaded(version.File, model.ResourceProvider, false);
			if (bitmap == null)
			{
				return false;
			}
			var scale = Screen.MainScreen.Scale;
			var size = new SizeF(bitmap.Width / scale, bitmap.Height / scale);
			var x = rect.X + (rect.Width - size.Width) / 2;
			var y = rect.Y + (rect.Height - size.Height) / 2;
			g.DrawBitmap(bitmap, x, y);
			return true;
		}
	}
}
