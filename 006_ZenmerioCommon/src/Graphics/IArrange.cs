using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Implement this interface for one object to be able to position another layout within rectangular space given to the first object.
	/// </summary>
	public interface IArrange : IGetArranged
	{
		/// <summary>
		/// Must be true to use Arrange().
		/// </summary>
		bool CanArrange();

		/// <summary>
		/// Set the arranged frame of this object - the physical area in which it will be drawn - to be a sub-rect of this object's Measurement frame, assumed to have origin 0.  Assume the measured frame's top-left corner is at the same place as the arranged frame's top-left corner, and sub-rect the arranged space. Arranged space location and dimensions should be adjusted for margin, but not for padding.
		/// </summary>
		/// <param name="assigned">The space assigned to this object, the this.measuredFrame frame of this object, but in local coordinates and with the arranged space sub-rect as necessary.  This is exactly what we will want to draw and set this.arranged to equal.</param>
		void Arrange(RectangleF assigned);

		/// <summary>
		/// Move the arranged space by the given offset, without measuring first.
		/// </summary>
		void TranslateArranged(PointF dxy);
	}
}
