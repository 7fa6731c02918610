/*
 * Draws a grid into a rectangle of a graphics context.
 */
using Zenmerio.Calculator.Core.Graphics;
using System.Drawing;

namespace Zenmerio.Calculator.Core
{
	public interface IGridDrawer
	{
		void Draw (GraphicsContext g, RectangleF rect);
	}
}
