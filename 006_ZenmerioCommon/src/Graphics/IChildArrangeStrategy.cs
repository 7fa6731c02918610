using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Puts the processing strategy for arranging a child in an add-on object, so that many element types can share the same strategy.
	/// </summary>
	public interface IChildArrangeStrategy
	{
		/// <summary>
		/// Null sizes mean the parent's or the child's own measured size is used.
		/// </summary>
		void ArrangeChild(ILayout parent, ILayout child, SizeF? parentSize = null, SizeF? childSize = null);
		void ArrangeChild(RectangleF containerRect, ILayout child, SizeF? childSize = null);
	}
}
