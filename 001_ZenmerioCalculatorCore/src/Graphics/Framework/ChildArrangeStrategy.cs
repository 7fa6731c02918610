/*
 * Strategies that place one child inside its parent. ArrangeChild resolves the parent and child
 * sizes, using the explicit size when one is given and the element's Measured size otherwise. A
 * subclass then turns the two sizes into a rectangle, and the child is arranged into it. Center
 * and TopLeft pass different nail fractions to RectangleWithNail. ChildArrangeStrategies holds one
 * shared instance of each.
 */
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public abstract class ChildArrangeStrategy
    {
        protected abstract RectangleF GetChildRect(SizeF resolvedParentSize, SizeF resolvedChildSize);

        protected ChildArrangeStrategy() { }

        /// <summary>
        /// When inputSize is null, the parent's Measured size is used, so the parent must have been
        /// measured already.
        /// </summary>
        protected virtual SizeF ResolveParentSize(IElement parent, SizeF? inputSize)
        {
            return inputSize ?? parent.Measured;
        }

        protected virtual SizeF ResolveChildSize(IElement child, SizeF? inputSize)
        {
            return inputSize ?? child.Measured;
        }

        /// <summary>
        /// The parent argument is not used here. Only the two resolved sizes decide the rectangle.
        /// </summary>
        protected void ArrangeChildImplementation(IElement parent, IElement child, SizeF resolvedParentSize, SizeF resolvedChildSize)
        {
            var rect = this.GetChildRect(resolvedParentSize, resolvedChildSize);
            child.Arrange(rect);
        }

        /// <summary>
        /// This is the entry point. Subclasses change only GetChildRect and, optionally, the two
        /// Resolve methods, so the resolve-then-arrange order stays the same.
        /// </summary>
        public void ArrangeChild(IElement parent, IElement child, SizeF? parentSize = null, SizeF? childSize = null)
        {
            var resolvedParentSize = this.ResolveParentSize(parent, parentSize);
            var resolvedChildSize = this.ResolveChildSize(child, childSize);

            this.ArrangeChildImplementation(parent, child, resolvedParentSize, resolvedChildSize);
        }
    }

    public class ChildArrangeStrategyCenter : ChildArrangeStrategy
    {
        public ChildArrangeStrategyCenter() { }

        protected override RectangleF GetChildRect(SizeF resolvedParentSize, SizeF resolvedChildSize)
        {
            var result = resolvedParentSize.RectangleWithNail(resolvedChildSize, 0.5f, 0.5f, 0.5f, 0.5f);
            return result;
        }
    }

    public class ChildArrangeStrategyTopLeft : ChildArrangeStrategy
    {
        public ChildArrangeStrategyTopLeft() { }

        protected override RectangleF GetChildRect(SizeF resolvedParentSize, SizeF resolvedChildSize)
        {
            var result = resolvedParentSize.RectangleWithNail(resolvedChildSize, 0f, 1f, 0f, 1f);
            return result;
        }
    }

    /// <summary>
    /// These are shared singletons. The strategies keep no state, so one instance serves every
    /// caller.
    /// </summary>
    public static class ChildArrangeStrategies
    {
        public static ChildArrangeStrategy Center { get; } = new ChildArrangeStrategyCenter();

        public static ChildArrangeStrategy TopLeft { get; } = new ChildArrangeStrategyTopLeft();
    }
}
