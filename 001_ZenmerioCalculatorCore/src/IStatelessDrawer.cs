/*
 * Draws a model, passed in on each call, into a rectangle.
 */
using Zenmerio.Calculator.Core.Graphics;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	public interface IStatelessDrawer<TModel>
	{
		void Draw (GraphicsContext g, RectangleF rect, TModel model);
	}
}
