using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// This class models in the MVC sense the model portion of the elements that contain specific drawers, in the app-independent area
	/// </summary>
	public interface IDrawerModel : IStylable, IGetAccessibilityInfo, IGetText
	{
		/// <summary>
		/// The Resolve methods send the call to the matching drawer of the family, so each model
		/// type picks its own drawer.
		/// </summary>
		bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer);
		RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer);
		SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer);
		/// <summary>
		/// Returns a copy of the model at the given scale factor for scaled elements.
		/// </summary>
		IDrawerModel GetScaledDrawerModel(float scaleFactor);
		SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize);
	}
}
