using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Definition of what is a drawer, in support of the MVC-type paradigm.
	/// 
	/// This class is very generic in the sense that the elements put no restrictions on what attachments their drawers will have.
	/// </summary>
	public interface IModelDrawer<TDrawerModel> where TDrawerModel : IDrawerModel
	{
		/// <summary>
		/// Return true if the model drew anything
		/// </summary>
		bool DrawImplementation(GraphicsContext g, RectangleF rect, TDrawerModel model);
		/// <summary>
		/// These are typed versions of the IDrawer methods, for one model type only.
		/// </summary>
		RectangleF GetDrawingBoundsImplementation(RectangleF available, TDrawerModel model);
		/// <summary>
		/// Measure without margin or padding adjustment.
		/// </summary>
		SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, TDrawerModel model);
	}
}
