using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Something that draws itself, knows how to measure itself, and knows how to determine its drawing bounds
	/// </summary>
	public interface IDrawer
	{
		/// <summary>
		/// Measuring is done before padding or margin adjustment; GetDrawingBounds may differ from
		/// the rect given.
		/// </summary>
		bool Draw(GraphicsContext g, RectangleF rect, IDrawerModel model);
		RectangleF GetDrawingBounds(RectangleF available, IDrawerModel model);
		SizeF DoUnadjustedMeasure(SizeF internalAvailable, IDrawerModel model);
	}
}
