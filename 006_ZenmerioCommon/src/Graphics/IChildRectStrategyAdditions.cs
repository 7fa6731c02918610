/*
 * Places a child with a strategy, taking its size from child.Measured at call time rather than
 * measuring it here.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public static class IChildRectStrategyAdditions
	{
		public static RectangleF GetArrangedForChild(this IChildRectStrategy strategy, IElement child, RectangleF parentRect)
		{
			var childSize = child.Measured;
			return strategy.GetChildRect(parentRect, childSize);
		}
	}
}
