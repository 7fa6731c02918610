/*
 * Returns the platform scroll view's current offset as a point.
 */
using System.Drawing;

namespace Zenmerio.Common
{
	public interface IGetNativeScrollOffset
	{
		PointF GetNativeScrollOffset ();
	}
}
