/*
 * Returns a rectangle frame for the implementing object.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface IGetFrame
	{
		RectangleF GetFrame();
	}
}
