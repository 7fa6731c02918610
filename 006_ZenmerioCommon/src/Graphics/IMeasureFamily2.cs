using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Layout for exactly two children: measure both first, then arrange both so they agree.
	/// </summary>
	public interface IMeasureFamily2
	{
	    /// <summary>
	    /// Measure the two children within the space given.
	    /// </summary>
	    /// <returns>The measured space of the child</returns>
	    SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2);


        /// <summary>
        /// Should set child1.Arranged and child2.Arranged somehow consistent with the arrange methods of this family.
        /// </summary>
        void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child1, ILayoutNode child2);
	}
}
