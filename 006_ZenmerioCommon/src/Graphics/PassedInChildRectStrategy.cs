/*
 * Strategy that gives the child the parent rectangle unchanged, whatever the child's size.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class PassedInChildRectStrategy : ChildRectStrategy
	{
		public override RectangleF GetChildRect(RectangleF parentRect, SizeF childSize)
		{
			return parentRect;
		}
	}
}
