/*
 * Computes the rectangle for a label of a given size placed against a line segment.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface ILineLabelLocation
	{
		RectangleF GetLabelRect(LineF lineSegment, SizeF labelSize);
	}
}
