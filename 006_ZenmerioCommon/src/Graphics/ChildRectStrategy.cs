/*
 * Base for strategies that turn a parent rectangle and a child size into the child's rectangle.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public abstract class ChildRectStrategy : IChildRectStrategy
	{
		public abstract RectangleF GetChildRect(RectangleF parentRect, SizeF childSize);
	}
}
