/*
 * Sets the display mode according to a given size.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface ISetDisplayMode
	{
		void SetDisplayMode(SizeF size);
	}
}
