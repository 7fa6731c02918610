/*
 * Returns the cursor rectangle, optionally adjusted for the implementer's own padding.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface IGetCursorFrame
	{
		RectangleF GetCursorFrame(bool adjustForMyPadding);
	}
}
