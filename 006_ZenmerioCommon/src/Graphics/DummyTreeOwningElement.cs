/*
 * A bordered element that owns one content element as a dummy child and does its layout, drawing
 * and touch handling itself. A touch sequence begins by hit-testing the content's descendants and
 * storing the first one that accepts. Later moves, ends and cancels go to that stored element,
 * with the points shifted into its coordinates. Descendant invalidations and tree updates are
 * coalesced: the first sets a flag and schedules one delayed redraw, and later ones schedule
 * nothing until it runs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// Holds a dummy content element which it measures, arranges and draws itself,
    /// passing touches on to it and redrawing when any of its descendants is invalidated.
    /// </summary>
    public class DummyTreeOwningElement : BorderedElement
        , IDummyTreeOwningElement, IHandleDescendantInvalidateElement, IHandleDescendantTreeUpdateElement
    {
        private IElement _DummyContent { get; set; }

        /// <summary>
        /// A different value is first parented to this element, then the old content is detached,
        /// and only then is the field replaced. Assigning the same instance does nothing.
        /// </summary>
        public IElement DummyContent
        {
            get => _DummyContent;
            set
            {
                if (value != _DummyContent)
                {
                    if (value != null)
                    {
                        value.SetParent(this);
                    }
                    _DummyContent?.SetParent(null);
                    _DummyContent = value;
                }
            }
        }

        /// <summary>
        /// Yields exactly one item, the content, even when it is null.
        /// </summary>
        public override IEnumerable<IElement> GetDummyChildren()
        {
            yield return DummyContent;
        }

        public DummyTreeOwningElement(IElement parent, IElement dummyContent) 
            : base(parent)
        {
            DummyContent = dummyContent;
        }

        /// <summary>
        /// Expects content to be set; the result is the content's measured size with nothing added
        /// here.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var content = DummyContent;
            content.Measure(internalAvailable);
            return content.Measured;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize) => DummyContent.Arrange(internalSize);

        private IElement TargetForCurrentTouchSequence { get; set; }

        /// <summary>
        /// Descendants are tried in the order DescendantsCoveringPoint yields them, stopping at the
        /// first whose TouchesBegan returns true. That element becomes the target for the rest of
        /// the sequence. If none accepts, false is returned and the stored target is left as it
        /// was.
        /// </summary>
        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            var content = DummyContent;
            bool returnValue = false;
            LocationsWithinElement target = null;
            foreach (var foundWithin in content.DescendantsCoveringPoint(locationsOfSortedTouches))
            {
                returnValue = foundWithin.TouchesBegan();
                if (returnValue)
                {
                    target = foundWithin;
                    break;
                }
            }
            if (returnValue)
            {
                TargetForCurrentTouchSequence = target.Element;
            }
            return returnValue;
        }

        /// <summary>
        /// This also serves the purpose of this doing nothing if you do TouchesMoved before TouchesBegan.
        /// </summary>
        public LocationsWithinElement LocatedTargetForCurrentTouchSequence(List<PointF> locations)
        {
            LocationsWithinElement returnValue = null;
            // No target exists until a TouchesBegan succeeds, so moves, ends or cancels before
            // that find nothing and return null.
            if (TargetForCurrentTouchSequence is IElement target)
            {
                var parent = DummyContent;
                var dxyToParent = target.DXYToAncestor(parent);
                if (dxyToParent.IsNaN().AssertFalse())
                {
                    // Shifts each point from content coordinates into the target's coordinates.
                    // For example, a point at 50,40 with the target offset 10,5 from the content
                    // becomes 40,35.
                    var locationsToChild = locations.Minus(dxyToParent).ToList();
                    returnValue = new LocationsWithinElement(target, locationsToChild);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Moves, ends and cancels go to the stored target even when the points no longer lie over
        /// it. They return false, or do nothing, when there is no target.
        /// </summary>
        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            bool returnValue = false;
            if (LocatedTargetForCurrentTouchSequence(locationsOfSortedTouches) is LocationsWithinElement located)
            {
                returnValue = located.TouchesMoved();
            }
            return returnValue;
        }

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            bool returnValue = false;
            if (LocatedTargetForCurrentTouchSequence(locationsOfSortedTouches) is LocationsWithinElement located)
            {
                returnValue = located.TouchesEnded();
            }
            return returnValue;
        }

        public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            if (LocatedTargetForCurrentTouchSequence(locationsOfSortedTouches) is LocationsWithinElement located)
            {
                located.TouchesCancelled();
            }
        }

        /// <summary>
        /// Sets which child kinds the recursive draw in LocalDraw includes; subclasses can override
        /// it.
        /// </summary>
        public virtual ElementChildTypes GetElementChildTypesForRecursiveDraw() => ElementChildTypes.Default;

        public override void LocalDraw(GraphicsContext g)
        {
            var dummyContent = DummyContent;
            if (AnyType.ReturningNullCheck(dummyContent))
            {
                var kind = GetElementChildTypesForRecursiveDraw();
                // The transforming context is disposed as soon as the recursive draw of the
                // content finishes.
                using (var tc = TransformingGraphicsContexts.GetOrCreate(g))
                {
                    tc.RecursiveDraw(dummyContent, default, kind);
                }
            }
        }

        /// <summary>
        /// DoMeasure and DoArrange pass the full size to the content and report its result, or an
        /// empty size when the guard fails. No border or padding is taken off here.
        /// </summary>
        public override SizeF DoMeasure(SizeF available)
        {
            var content = DummyContent;
            SizeF measured = default;
            if (AnyType.ReturningNullCheck(content))
            {
                content.Measure(available);
                measured = content.Measured;
            }
            return measured;
        }

        public override SizeF DoArrange(SizeF assigned)
        {
            var content = DummyContent;
            SizeF arranged = default;
            if (AnyType.ReturningNullCheck(content))
            {
                content.Arrange(assigned);
                arranged = content.Arranged.Size;
            }
            return arranged;
        }

        /// <summary>
        /// Set from the moment a redraw is scheduled until it is handled; while it is set, further
        /// descendant notifications schedule nothing.
        /// </summary>
        public bool InvalidationRequested { get; set; }

        public void HandleDescendantInvalidate()
        {
            // Cleared before invalidating, so notifications that arrive from here on schedule a
            // fresh delayed redraw.
            InvalidationRequested = false;
            Invalidate(InvalidationType.FrameBackgroundDraw);
        }
        private bool IgnoreDescendantInvalidations { get; set; }

        public void DescendantWasInvalidated(IInvalidate descendant, InvalidationType type)
        {
            // For example, three descendants invalidating in one burst schedule a single
            // SlightDelay callback; the second and third find the flag already set.
            if (!InvalidationRequested && !IgnoreDescendantInvalidations)
            {
                InvalidationRequested = true;
                WJOperatingSystem.Current.SlightDelay(() => HandleDescendantInvalidate(), this);
            }
        }

        /// <summary>
        /// Treated as a frame background invalidation with no particular descendant.
        /// </summary>
        public void DescendantTreeWasUpdated() => DescendantWasInvalidated(null, InvalidationType.FrameBackgroundDraw);
    }
}
