using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Something that understands the methods for constructing, measuring, and arranging a graph that represents the tree that depends on it:  children, parents, non-tree referencers.
	/// 
	/// Must be able to return children
	/// </summary>
	public interface ILayoutNode : ILayout
	{
		/// <summary>
		/// Returns the child nodes that layout goes through; the order may decide the arrange
		/// order.
		/// </summary>
		IEnumerable<ILayoutNode> GetLayoutNodeChildren();
	}
}
