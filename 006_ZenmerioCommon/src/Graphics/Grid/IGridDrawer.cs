/*
 * Draws a grid into a given rectangle on a graphics context.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.Grid
{
	public interface IGridDrawer
	{
		void Draw(GraphicsContext g, RectangleF rect);
	}
}
