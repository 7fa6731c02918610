/*
 * Returns the nail target rectangle of the implementing object.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface IGetNailTarget
	{
		RectangleF GetNailTarget();
	}
}
