/*
 * Measure family that sizes a parent to exactly its child's measured size and leaves placing the
 * child to the arrange strategy given at construction.
 */
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
	internal class TightlyWrappingFM1 : MeasureFamily1
	{
		internal TightlyWrappingFM1(IChildArrangeStrategy childArrange)
		{
			ChildArrange = childArrange;
		}
		
		private IChildArrangeStrategy ChildArrange { get; set; }

		/// <summary>
		/// The child is measured with the full internal available size, and its measured size is
		/// returned through SizeL.
		/// </summary>
		public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child)
		{
			child.Measure(internalAvailable);
			SizeL result = child.Measured.ToSizeL();
			return result;
		}

		/// <summary>
		/// internalAvailable is not passed on; the strategy sees only parent and child.
		/// </summary>
		public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child)
		{
			IChildArrangeStrategy childArrange = ChildArrange; // Local variable for performance
			childArrange.ArrangeChild(parent, child);
		}
	}
}
