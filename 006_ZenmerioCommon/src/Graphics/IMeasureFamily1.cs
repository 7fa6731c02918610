using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Measuring and arranging for an element with one child; internalAvailable already excludes
	/// padding.
	/// </summary>
	public interface IMeasureFamily1
	{
	    /// <summary>
	    /// Implement this to be able to measure the child within the space given.
	    /// 
	    /// Assume that internalAvailable is already adjusted for padding.
	    /// </summary>
	    /// <returns>The measured space of the child</returns>
	    SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child);


        /// <summary>
        /// Arrange the child within the parent mutually by the constraints defined by the two.
        /// </summary>
        /// <param name="internalAvailable">Internal (child) space to be filled up.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="child">Child.</param>
        void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child);
	}
}
