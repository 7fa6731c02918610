/*
 * Lays out two child elements, left or top and right or bottom, inside a bordered element. Both
 * measuring and arranging are handed to an IMeasureFamily2 strategy. The children come from
 * factories that receive the pair itself, and FixedWidthElementPairs.FromElements then applies
 * padding that depends on the accessory type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics
{
    public class FixedWidthElementPair : BorderedElement
    {
        public IMeasureFamily2 MeasureStrategy { get; set; }

        internal FixedWidthElementPair(IElement parent,
            Func<FixedWidthElementPair, IElement> leftOrTop,
            Func<FixedWidthElementPair, IElement> rightOrBottom,
            IMeasureFamily2 measureStrategy) : base(parent)
        {
            // The strategy is set before the factories run, since they receive this partly built
            // pair. A null strategy falls back to the default.
            this.MeasureStrategy = measureStrategy ?? FamilyMeasureStrategies2.FixedWidthElementPairDefault;
            LeftOrTop = leftOrTop(this);
            RightOrBottom = rightOrBottom(this);
            SetBackgroundColor(Color.White);
            // The left factory must return an element, because its padding is set here with no
            // null check.
            LeftOrTop.SetPadding(Paddings.FixedWidthElementPairLeftPadding);
        }

        public IElement LeftOrTop;
        public IElement RightOrBottom;

        /// <summary>
        /// Either child may be null here. Nulls are left out, so the list has zero, one or two
        /// entries.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var list = new List<IElement>();
            var left = LeftOrTop;
            var right = RightOrBottom;
            if (left != null) list.Add(left);
            if (right != null) list.Add(right);
            return list;
        }

        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            return MeasureStrategy.MeasureTree(internalAvailable, LeftOrTop, RightOrBottom);
        }

        public override bool UpdateContentFromModel()
        {
            var left = LeftOrTop;
            var right = RightOrBottom;
            bool result = false;
            // Uses |= rather than ||, so the second child still updates when the first has already
            // reported a change.
            if (left != null) result |= left.UpdateContentFromModel();
            if (right != null) result |= right.UpdateContentFromModel();
            return result;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            MeasureStrategy.UnadjustedArrangeChildren(internalSize, this, LeftOrTop, RightOrBottom);
        }

        public override string ToShortString()
        {
            var result = base.ToShortString();
            // Appends the left child's text only when the child is a DrawerElement with a
            // DrawerModel whose text is not null.
            var lod = (LeftOrTop as DrawerElement)?.GetSpecificDrawerModel() as DrawerModel;
            string str = lod?.GetText();
            if (str != null)
            {
                result = $"{result} {str}";
            }
            return result;
        }
    }

    public static class FixedWidthElementPairs
    {
        public static FixedWidthElementPair FromElements(IElement parent,
            Func<FixedWidthElementPair, IElement> left,
            Func<FixedWidthElementPair, IElement> right, IMeasureFamily2 layoutMode=null, AccessoryType accessory = AccessoryType.None)
        {
            var result = new FixedWidthElementPair(parent, left, right, layoutMode);
            // Padding is chosen from the accessory type, which defaults to None.
            var padding = ListItemStyleSheet.FixedWidthElementPairPadding(accessory);
            result.SetPadding(padding);
            return result;
        }
    }
}
