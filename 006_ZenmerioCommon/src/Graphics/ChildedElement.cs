/*
 * Holds at most one child inside a bordered element and hands measuring and arranging of that
 * child to a replaceable single-child strategy. When no strategy is given, TightlyWrappingCenter
 * is used. Drawing of the element itself goes through a replaceable DrawAction.
 */
#region
using System;
using System.Collections.Generic;
using System.Drawing;
using TContent = Zenmerio.Common.Graphics.IElement;
#endregion
namespace Zenmerio.Common.Graphics
{
    public class ChildedElement<TContent> : BorderedElement where TContent : class, IElement
    {
        private TContent _Child { get; set; }
        public TContent Child { get { return _Child; } protected set { _Child = value; } }
        public IMeasureFamily1 MeasureArrangeStrategy { get; set; }

        public ChildedElement(IElement parent, TContent child, IMeasureFamily1 strategy = null) : base(parent)
        {
            this._Child = child;
            this.MeasureArrangeStrategy = strategy ?? FamilyMeasureStrategies1.TightlyWrappingCenter;
        }

        /// <summary>
        /// The factory gets this element so the child can use it as its parent. The factory runs
        /// after the base constructor but before the strategy is set, so MeasureArrangeStrategy is
        /// still null inside it.
        /// </summary>
        public ChildedElement(IElement parent, Func<ChildedElement<TContent>, TContent> createChild, IMeasureFamily1 strategy = null) : base(parent)
        {
            TContent child = createChild(this);
            _Child = child;
            this.MeasureArrangeStrategy = strategy ?? FamilyMeasureStrategies1.TightlyWrappingCenter;
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            // A null child yields nothing, so the default children are empty.
            var c = this.Child as IElement;
            if (c != null) yield return c;
        }


        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {

            return MeasureArrangeStrategy.MeasureTree(internalAvailable, this.Child);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            MeasureArrangeStrategy.UnadjustedArrangeChildren(internalSize, this, this.Child);
        }


        /// <summary>
        /// Starts as a no-op so that LocalDraw can invoke it without a check.
        /// </summary>
        public Action<GraphicsContext> DrawAction { get; set; } = g => { };

        public override void LocalDraw(GraphicsContext g)
        {
            DrawAction(g);
        }
    }
}
