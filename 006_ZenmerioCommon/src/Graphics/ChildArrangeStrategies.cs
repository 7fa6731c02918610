/*
 * Offers nine shared positioning strategies built from pairs of proportions, and a base class that
 * places a child inside a parent or a given rectangle. Each placement resolves a parent or
 * container size and a child size, lets a subclass compute the child rectangle, and passes that
 * rectangle to the child's Arrange. Explicit sizes override the sizes read from the layouts.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public static class ChildArrangeStrategies
	{
		/// <summary>
		/// The first argument takes 0, 0.5 and 1 for the Left, Center and Right names; the second
		/// takes 1, 0.5 and 0 for the Top, Center and Bottom names.
		/// </summary>
		public static IChildArrangeStrategy Center { get; }
			= new ProportionalChildArrangeStrategy(0.5f, 0.5f);
		public static IChildArrangeStrategy TopLeft { get; }
			= new ProportionalChildArrangeStrategy(0, 1);
		public static IChildArrangeStrategy CenterLeft { get; }
			= new ProportionalChildArrangeStrategy(0, 0.5f);
		public static IChildArrangeStrategy BottomLeft { get; }
			= new ProportionalChildArrangeStrategy(0, 0);
		public static IChildArrangeStrategy TopCenter { get; }
			= new ProportionalChildArrangeStrategy(0.5f, 1);
		public static IChildArrangeStrategy BottomCenter { get; }
			= new ProportionalChildArrangeStrategy(0.5f, 0);
		public static IChildArrangeStrategy TopRight { get; }
			= new ProportionalChildArrangeStrategy(1, 1);
		public static IChildArrangeStrategy CenterRight { get; }
			= new ProportionalChildArrangeStrategy(1, 0.5f);
		public static IChildArrangeStrategy BottomRight { get; }
			= new ProportionalChildArrangeStrategy(1, 0);
	}

	internal abstract class ChildArrangeStrategy : IChildArrangeStrategy
	{
		protected abstract RectangleF GetChildRect(SizeF resolvedParentSize, SizeF resolvedChildSize);

		protected virtual SizeF ResolveParentSize(ILayout parent, SizeF? inputSize)
		{
			// Without an explicit size the parent's content area is used: for example, Measured
			// 100x50 with a padding LinearSize of 10x4 gives 90x46.
			return inputSize ?? parent.Measured - parent.GetPadding().LinearSize();
		}

		protected virtual SizeF ResolveChildSize(ILayout child, SizeF? inputSize)
		{
			return inputSize ?? child.Measured;
		}

		/// <summary>
		/// The rectangle from GetChildRect is passed to Arrange as it is, with no offset added, so
		/// it stays relative to the parent's content area.
		/// </summary>
		protected void ArrangeChildImplementation(ILayout parent, ILayout child,
		                                          SizeF resolvedParentSize, SizeF resolvedChildSize)
		{
			RectangleF childRect = this.GetChildRect(resolvedParentSize, resolvedChildSize);
			child.Arrange(childRect);
		}

		public void ArrangeChild(ILayout parent, ILayout child, SizeF? parentSize = null, SizeF? childSize = null)
		{
			SizeF newParentSize = this.ResolveParentSize(parent, parentSize);
			SizeF newChildSize = this.ResolveChildSize(child, childSize);
			this.ArrangeChildImplementation(parent, child, newParentSize, newChildSize);
		}

		public void ArrangeChild(RectangleF containerRect, ILayout child, SizeF? childSize = null)
		{
			SizeF newChildSize = this.ResolveChildSize(child, childSize);
			// The rectangle is computed for the container's size and then moved by its location:
			// for a container at (20,30), a child rectangle at (5,0) ends up at (25,30).
			RectangleF rect
				= this.GetChildRect(containerRect.Size, newChildSize).Plus(containerRect.Location);
			child.Arrange(rect);
		}
	}
}
