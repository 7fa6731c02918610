/*
 * Extension methods that let code work on an IElement tree without knowing each element's concrete
 * type. The walks go upward through GetParent, either as ElementAncestors, which yields the
 * element itself first, or as hand-written loops. They go downward through GetChildren, which
 * joins the selected kinds of child into one sequence. Layout helpers split an element's arranged
 * size into column or row slots and call Arrange on each child with a rectangle in the parent's
 * coordinates. Other helpers bridge the core element to its native element. They cast
 * GetNativeElement to a capability interface, add, remove, recycle or unregister native children,
 * and fall back to HandleUpdateAsDummy when there is no native parent. The rest covers drawing,
 * copy and paste, hit testing and debug output.
 */
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Native;
using Splat;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Timers;
using Timer = Zenmerio.Common.Timers.Timer;

namespace Zenmerio.Common.Graphics
{
    public static class IElementAdditions
    {
        /// <summary>
        /// Clears the element's own layout first, then recurses through the chosen child kinds, so
        /// the whole subtree ends up cleared in parent-before-child order.
        /// </summary>
        public static void ClearLayoutTree(this IElement element, ElementChildTypes childTypes = ElementChildTypes.All)
        {
            element.ClearLayout(true);
            ClearDescendantLayouts(element, childTypes);
        }

        /// <summary>
        /// Calls ClearLayoutTree on each child, which recurses back into this method. Together the
        /// two methods visit every descendant reachable through childTypes, but this method does
        /// not clear the element itself.
        /// </summary>
        public static void ClearDescendantLayouts(this IElement element, ElementChildTypes childTypes)
        {
            foreach (var child in element.GetChildren(childTypes))
            {
                ClearLayoutTree(child, childTypes);
            }
        }

        /// <summary>
        /// Pauses the element before its children and recurses through all child kinds. ResumeTree
        /// below walks the same tree in the same order.
        /// </summary>
        public static void PauseTree(this IElement element)
        {
            element.Pause();
            foreach (IElement child in element.GetAllChildren())
            {
                PauseTree(child);
            }
        }

        public static void ResumeTree(this IElement element)
        {
            element.Resume();
            foreach (IElement child in element.GetAllChildren())
            {
                ResumeTree(child);
            }
        }

        /// <summary>
        /// Yields the element itself first and then each parent in turn, stopping after the root,
        /// whose GetParent returns null. A null element yields nothing.
        /// </summary>
        public static IEnumerable<IElement> ElementAncestors(this IElement element)
        {
            while (element != null)
            {
                yield return element;
                element = element.GetParent();
            }
        }

        /// <summary>
        /// Uses the first ancestor, counting the element itself, that implements IExpandFontToSize
        /// and gives a finite size. Ancestors whose size is not finite are skipped and the search
        /// goes on upward. For example, an ancestor size of 10 with a default of 14 gives 10, while
        /// 20 gives 14.
        /// </summary>
        public static float GetExpandToFontSizeFromAncestors(this IElement element)
        {
            var size = float.NaN;
            foreach (var ancestor in element.ElementAncestors())
            {
                if (ancestor is IExpandFontToSize)
                {
                    var aSize = (ancestor as IExpandFontToSize).GetMinimumSuggestedFontSize();
                    if (aSize.IsFinite())
                    {
                        size = aSize;
                        break;
                    }
                }
            }

            // The text font's point size is the upper bound for any size found above.
            var defaultSize = CommonFonts.TextFont().GetPointSize();
            // Math.Min returns NaN when either argument is NaN, so with no ancestor size the
            // result is NaN, which ButtonElement passes on as "no cap": the text's own font size.
            size = Math.Min(size, defaultSize);
            return size;
        }

        /// <summary>
        /// Searches upward from the element itself and returns the first non-null context. An
        /// IGetActionContext ancestor that returns null does not stop the search. If nothing is
        /// found, the result is null.
        /// </summary>
        public static IActionContext FindActionContextViaAncestors(this IElement element)
        {
            IActionContext result = null;
            foreach (var ancestorElement in element.ElementAncestors())
            {
                if (ancestorElement is IGetActionContext)
                {
                    result = (ancestorElement as IGetActionContext).GetActionContext();
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same upward search as FindActionContextViaAncestors, but over
        /// IGetScreenContext.
        /// </summary>
        public static IScreenContext FindScreenContextViaAncestors(this IElement element)
        {
            IScreenContext result = null;
            foreach (var ancestorElement in element.ElementAncestors())
            {
                if (ancestorElement is IGetScreenContext)
                {
                    result = (ancestorElement as IGetScreenContext).GetScreenContext();
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            //Need this fallback hack even though have backreferences to screenContext to hand as there are non-array trees
            // where some parents are not set up yet to do the appropriate (eg in MiscScreenElement).
            if (result == null)
            {
                // The `as` cast gives null when the action context found does not also implement
                // IScreenContext, so the method can still return null.
                result = element.FindActionContextViaAncestors() as IScreenContext;
            }

            return result;
        }

        /// <summary>
        /// Only the rectangle's size is passed on; its location is discarded.
        /// </summary>
        public static void Measure(this IElement element, RectangleF available)
        {
            element.Measure(available.Size);
        }

        /// <summary>
        /// True only if this element and every descendant reachable through ElementChildTypes.All
        /// can both measure and arrange. The loop stops at the first child subtree that cannot. A
        /// leaf that can measure and arrange gives true.
        /// </summary>
        public static bool CanLayoutTree(this IElement element)
        {
            var result = false;
            if (element.CanMeasure() && element.CanArrange())
            {
                result = true;
                foreach (var child in element.GetChildren(ElementChildTypes.All))
                {
                    if (!child.CanLayoutTree())
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads each default child's Measured value and does not measure the children itself, so
        /// they must already be measured. The width is the widest child and the height is the sum
        /// of the children's heights. For example, children of 30x10 and 50x20 give 50x30, and no
        /// children give 0x0. The element's own size is not set here.
        /// </summary>
        public static SizeF MeasureSelfAsColumnAfterMeasuringChildren(this IElement element,
            SizeF internalAvailable)
        {
            var defaultChildren = element.GetDefaultChildren();
            var totalHeight = (float) 0;
            var totalWidth = (float) 0;

            foreach (var defaultChild in defaultChildren)
            {
                var childSize = defaultChild.Measured;
                totalWidth = Math.Max(totalWidth, childSize.Width);
                var childHeight = childSize.Height;
                totalHeight += childHeight;
            }

            return new SizeF(totalWidth, totalHeight);
        }

        public static SizeF GetSizeFromNativeElement(this IElement coreElement, SizeF available)
        {
            // The false argument is the breakPointIfNull flag of GetNativelySizedNativeElement.
            var nativelySizedNativeElement =
                coreElement.GetNativelySizedNativeElement(false);


            SizeF result;
            // If the native element cannot report its own size, the operating system layer is
            // asked to size the core element instead.
            if (nativelySizedNativeElement == null)
            {
                result = WJOperatingSystem.Current.TryGetNativeSize(coreElement);
            }
            else
            {
                result = nativelySizedNativeElement.GetNativeSize();
                coreElement.Width = result.Width;
                coreElement.Height = result.Height;
            }

            // Whichever branch ran, the core element's Width and Height end up equal to the
            // returned size.
            coreElement.Width = result.Width;
            coreElement.Height = result.Height;
            return result;
        }

        /// <summary>
        /// Walks up from the element itself and returns the nearest WindowElement, or null if no
        /// element in the chain is one.
        /// </summary>
        public static WindowElement GetContainingWindowElement(this IElement element)
        {
            IElement result = element;
            while (result != null)
            {
                if (result is WindowElement)
                {
                    break;
                }

                result = result.GetParent();
            }

            return result as WindowElement;
        }

        /// <summary>
        /// Prefers the pixel size of the operating system's window for the element. The result
        /// starts as NaN, so a missing window also counts as not sane.
        /// </summary>
        public static SizeF GetNativeWindowSize(this IElement element)
        {
            var result = SizeFAdditions.NaN;
            var window = WJOperatingSystem.Current.GetWindow(element);
            if (window != null)
            {
                result = window.GetPixelSize().ToSizeF();
            }

            // When the window size fails IsSane, the nearest WindowElement's arranged size is
            // used, or its measured size if it has not been arranged. Without a WindowElement, the
            // not-sane value is returned unchanged.
            if (!result.IsSane())
            {
                var windowElement = element.GetContainingWindowElement();
                if (windowElement != null)
                {
                    if (windowElement.HasArrange)
                    {
                        result = windowElement.Arranged.Size;
                    }
                    else if (windowElement.HasMeasure)
                    {
                        result = windowElement.Measured;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A null element gives defaultSize, which is a 0x0 SizeF unless the caller passes another
        /// size.
        /// </summary>
        public static SizeF SafeMeasured(this IElement e, SizeF defaultSize = default(SizeF))
        {
            if (e == null) return defaultSize;
            return e.Measured;
        }

        /// <summary>
        /// A null element gives nullValue. Otherwise the measured height is passed through
        /// ResolveNaN with nanValue. SafeMeasuredWidth follows the same rule for width.
        /// </summary>
        public static float SafeMeasuredHeight(this IElement e, float nullValue = 0, float nanValue = float.NaN)
        {
            var result = nullValue;
            if (e != null)
            {
                result = e.Measured.Height.ResolveNaN(nanValue);
            }

            return result;
        }

        public static float SafeMeasuredWidth(this IElement e, float nullValue = 0, float nanValue = float.NaN)
        {
            var result = nullValue;
            if (e != null)
            {
                result = e.Measured.Width.ResolveNaN(nanValue);
            }

            return result;
        }

        /// <summary>
        /// The height is taken from the full Arranged size, padding included, rounded to an int and
        /// split by IntAdditions.SplitProportionally in proportion to the weights. The resulting
        /// pixel heights are then stacked top to bottom by ArrangeChildrenInColumnPixels.
        /// </summary>
        public static void ArrangeChildrenInColumn(this IElement This, IEnumerable<ILayout> children,
            params float[] weights)
        {
            var childCount = children.Count();
            var weightCount = weights.Length;
            var internalArranged = This.Arranged.Size;
            var splitHeights = IntAdditions.SplitProportionally(
                    internalArranged.Height.RoundToInt(), weights)
                .ToArray();

            ArrangeChildrenInColumnPixels(This, children, splitHeights);
        }

        public static void ArrangeChildrenInColumn(this IElement This, IEnumerable<ILayout> children,
            IEnumerable<float> weights)
        {
            This.ArrangeChildrenInColumn(children, weights.ToArray());
        }

        /// <summary>
        /// Each child gets the full arranged width at x = 0 and its own pixel height, with y
        /// accumulating. For example, heights 10, 20 and 30 place children at y = 0, 10 and 30. A
        /// null entry in children is not arranged but still takes its height of space. There must
        /// be at least as many heights as children, or indexing pixelHeights throws.
        /// </summary>
        public static void ArrangeChildrenInColumnPixels(this IElement This, IEnumerable<ILayout> children,
            params int[] pixelHeights)
        {
            var layouts = children.ToList();
            var internalArranged = This.Arranged.Size;
            var width = internalArranged.Width;
            var y = (float) 0;
            for (var i = 0; i < layouts.Count; i++)
            {
                var layout = layouts[i];
                float height = pixelHeights[i];
                if (layout != null)
                {
                    var ar = new RectangleF(0.0f, y, width, height);
                    layout.Arrange(ar);
                }

                y += height;
            }
        }

        public static void ArrangeChildrenInColumnPixels(this IElement This, IEnumerable<ILayout> children,
            IEnumerable<int> pixelHeights)
        {
            This.ArrangeChildrenInColumnPixels(children, pixelHeights.ToArray());
        }

        /// <summary>
        /// Gives every child a weight of 1, so the width is shared equally and SplitProportionally
        /// decides where any remainder pixels go.
        /// </summary>
        public static void ArrangeChildrenInEqualSpacedRow(this IElement This, IEnumerable<ILayout> children)
        {
            var count = children.Count();
            var splits = new float[count];
            for (var i = 0; i < count; i++)
            {
                splits[i] = 1.0f;
            }

            This.ArrangeChildrenInRow(children, splits);
        }

        /// <summary>
        /// Unlike the column version, the width comes from InternalArrangedSize, which is the
        /// arranged width less horizontal padding. It is rounded and split by the weights into
        /// integer widths.
        /// </summary>
        public static void ArrangeChildrenInRow(this IElement This, IEnumerable<ILayout> children,
            params float[] weights)
        {
            var childrenCount = children.Count();
            var weightsCount = weights.Length;
            var internalArranged = This.InternalArrangedSize();
            var splitWidths =
                IntAdditions.SplitProportionally(internalArranged.Width.RoundToInt(), weights);
            This.ArrangeChildrenInRowPixels(children, splitWidths.ToArray());
        }

        public static void ArrangeChildrenInRow(this IElement This, IEnumerable<ILayout> children,
            IEnumerable<float> weights)
        {
            This.ArrangeChildrenInRow(children, weights.ToArray());
        }

        /// <summary>
        /// Children are laid left to right at y = 0, each with the height of SizeForChildren and
        /// its own width, with x accumulating. A null child keeps its width of space, and widths
        /// needs an entry for every child.
        /// </summary>
        public static void ArrangeChildrenInRowPixels(this IElement This, IEnumerable<ILayout> children,
            params int[] widths)
        {
            var layouts = children.ToList();
            var internalArranged = This.SizeForChildren;
            var height = internalArranged.Height;
            var x = (float) 0;
            for (var i = 0; i < layouts.Count; i++)
            {
                var layout = layouts[i];
                float width = widths[i];
                if (layout != null)
                {
                    var ar = new RectangleF(x, 0.0f, width, height);
                    layout.Arrange(ar);
                }

                x += width;
            }
        }

        public static void ArrangeChildrenInRowPixels(this IElement This, IEnumerable<ILayout> children,
            IEnumerable<int> widths)
        {
            var widthsArray = widths.ToArray();
            This.ArrangeChildrenInRowPixels(children, widthsArray);
        }

        /// <summary>
        /// The nullable widths and totalWidth are turned into concrete pixel widths by the
        /// List&lt;int?&gt; overload of SplitProportionally before arranging.
        /// </summary>
        public static void ArrangeChildrenInRowPixels(this IElement This, IEnumerable<ILayout> children,
            List<int?> widths, int totalWidth)
        {
            var splitWidths = IntAdditions.SplitProportionally(totalWidth, widths);
            This.ArrangeChildrenInRowPixels(children, splitWidths);
        }

        public static void ArrangeChildTopLeft(this IElement parent, IElement child,
            SizeF? childSize = null)
        {
            // Delegates to the shared TopLeft strategy, passing null for its third argument and
            // the optional child size through unchanged.
            ChildArrangeStrategies.TopLeft.ArrangeChild(parent, child, null, childSize);
        }

        /// <summary>
        /// The size is turned into a rectangle with ToRectangleF and passed to the element's own
        /// Arrange(RectangleF).
        /// </summary>
        public static void Arrange(this IElement element, SizeF size)
        {
            var rect = size.ToRectangleF();
            element.Arrange(rect);
        }

        public static void Arrange(this IElement element, float width, float height)
        {
            element.Arrange(new SizeF(width, height));
        }


        /// <summary>
        /// Repeats layout at the element's current size. This happens only when both measured
        /// dimensions are positive, so a zero, negative or NaN measure leaves the element
        /// untouched.
        /// </summary>
        public static void ReLayoutInPlace(this IElement element, bool invalidateTree = true)
        {
            // Both values are read before ClearLayout so that the same measure and arrangement can
            // be applied again afterwards.
            var arranged = element.Arranged;
            var measure = element.Measured;
            if (measure.Width > 0 && measure.Height > 0)
            {
                element.ClearLayout(true);
                element.Measure(measure);
                element.Arrange(arranged);

                // Invalidation covers the AllFrontEnd child kinds rather than All.
                if (invalidateTree) element.InvalidateTree(ElementChildTypes.AllFrontEnd);
            }
        }

        public static void ReLayout(this IElement element, SizeF newArranged, bool setDisplayMode,
            InvalidationType invalidate, PointF externalDXY = default(PointF))
        {
            var newArrangedRect = newArranged.ToRectangleF();
            element.ReLayout(newArrangedRect, setDisplayMode, invalidate, externalDXY);
        }

        /// <summary>
        /// A single value is used to build a uniform ThicknessF, and the two-argument overload
        /// below builds one from side and top-bottom values.
        /// </summary>
        public static void SetPadding(this IElement e, float value)
        {
            var padding = new ThicknessF(value);
            e.SetPadding(padding);
        }

        public static void SetPadding(this IElement e, float side, float topBot)
        {
            var padding = new ThicknessF(side, topBot);
            e.SetPadding(padding);
        }

        /// <summary>
        ///     Height and width margins about the inner margin of content.
        /// </summary>
        /// <param name="This"></param>
        /// <returns></returns>
        public static RectangleF Bounds(this IElement This)
        {
            // Keeps the arranged size but moves the location to minus the left and top padding.
            // For example, padding left 4 and top 6 gives a location of (-4, -6).
            var result = This.Arranged;
            var padding = This.GetPadding();
            var offset = new PointF(-(float) padding.Left, -(float) padding.Top);
            result.Location = offset;
            return result;
        }

        /// <summary>
        /// The arranged height as a LinearMeasure, less the padding's LinearHeight. The width
        /// version subtracts LinearWidth in the same way.
        /// </summary>
        public static LinearMeasure InternalArrangedHeight(this IElement element)
        {
            var value = (LinearMeasure) element.Arranged.Height;
            var reduction = (element.GetPadding()).LinearHeight();
            return value - reduction;
        }

        public static LinearMeasure InternalArrangedWidth(this IElement element)
        {
            LinearMeasure value = element.Arranged.Width;
            var reduction = (element.GetPadding()).LinearWidth();
            return value - reduction;
        }

        public static SizeF InternalArrangedSize(this IElement element)
        {
            var width = (float) element.InternalArrangedWidth();
            var height = (float) element.InternalArrangedHeight();
            return new SizeF(width, height);
        }

        /// <summary>
        /// The padded-in size placed at origin 0,0, which is the area children and content draw
        /// into once AdjustDrawingPositionForPadding has been applied.
        /// </summary>
        public static RectangleF ContentBounds(this IElement element)
        {
            var size = element.InternalArrangedSize();
            var result = new RectangleF(new PointF(), size);
            return result;
        }

        /// <summary>
        ///     Internal bounds translated so 0,0 is the frame outside of any padding. This mostly amounts to
        ///     having a location 0,0 to contrast with position, where position has zero padding.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static RectangleF OuterFrame(this IElement element)
        {
            // A rectangle of the arranged size at the origin, shifted by the padding offset from
            // DXY through Minus.
            var arranged = element.Arranged;
            var innerRect = new RectangleF(new PointF(), arranged.Size);
            var dxy = element.DXY();
            var result = innerRect.Minus(dxy);
            return result;
        }

        /// <summary>
        /// DX and DY are the left and top padding, the offset from the element's frame to its
        /// content origin. DXYToAncestor adds these to arranged locations.
        /// </summary>
        public static float DX(this IElement element)
        {
            return (float) element.GetPadding().Left;
        }

        public static float DY(this IElement element)
        {
            return (float) element.GetPadding().Top;
        }

        public static PointF DXY(this IElement element)
        {
            var dx = element.DX();
            var dy = element.DY();
            return new PointF(dx, dy);
        }

        /// <summary>
        /// Composes a translation by the left and top padding into the graphics context, so later
        /// drawing at 0,0 lands inside the padding.
        /// </summary>
        public static void AdjustDrawingPositionForPadding(this IElement element, GraphicsContext g)
        {
            var padding = element.GetPadding();
            g.ComposeTransform((float) padding.Left, (float) padding.Top);
        }

        /// <summary>
        /// The setter runs, and the new value is parented, only when AnyType.DoesNotEqual reports
        /// that the getter's current value differs from the new one. Setting the same child again
        /// therefore does nothing.
        /// </summary>
        public static void SetChildElement<T>(this IElement parent, T value, Func<T> getter, Action<T> setter)
            where T : IElement
        {
            if (AnyType.DoesNotEqual(getter(), value))
            {
                setter(value);
                // SetParent skips a null value, so a child slot can be cleared to null through
                // this method.
                value.SetParent(parent);
            }
        }

        public static void SetParent(this IElement element, IElement parent)
        {
            if (element != null)
            {
                element.SetParentReference(parent);
            }
        }

        /// <summary>
        /// Joins the selected child kinds in a fixed order: default children, scroll-view content,
        /// existing list cells, then dummy children. Null entries are dropped. Each source is
        /// fetched during this call but only enumerated when the caller iterates the result.
        /// </summary>
        public static IEnumerable<IElement> GetChildren(this IElement element,
            ElementChildTypes childTypes)
        {
            var iter = Enumerable.Empty<IElement>();
            var hasDefault = childTypes.HasDefault();
            var hasScrollViewContent = childTypes.HasScrollViewContent();
            var hasListViewCell = childTypes.HasListViewCell();
            var hasDummy = childTypes.HasDummy();
            if (hasDefault)
            {
                var children = element.GetDefaultChildren();
                iter = iter.Concat(children);
            }

            if (hasScrollViewContent)
            {
                var scrollContent = element.GetScrollContentChildren();
                iter = iter.Concat(scrollContent);
            }

            if (hasListViewCell)
            {
                var listCells = element.GetExistingListCellChildren();
                iter = iter.Concat(listCells);
            }

            if (hasDummy)
            {
                var dummyChildren = element.GetDummyChildren();
                iter = iter.Concat(dummyChildren);
            }

            iter = iter.Where(e => e != null);
            return iter;
        }

        public static IEnumerable<IElement> GetAllChildren(this IElement element)
        {
            return element.GetChildren(ElementChildTypes.All);
        }

        /// <summary>
        /// A native view that implements IRecycleView recycles itself. Any other non-null native
        /// view is unregistered with false as the second argument. Without a native view, nothing
        /// happens.
        /// </summary>
        public static void RecycleNativeView(this IElement element)
        {
            var nativeElement = element.GetNativeElement();
            if (nativeElement is IRecycleView recyclee)
            {
                recyclee.Recycle();
            }
            else if (nativeElement != null)
            {
                element.UnregisterNativeElement(nativeElement, false);
            }
        }

        /// <summary>
        /// Recycles children before their parent. A native element whose CanRecycle returns
        /// DontRecycleHierarchy keeps its entire subtree untouched.
        /// </summary>
        public static void RecycleNativeTree(this IElement element)
        {
            if (element != null)
            {
                var nativeElement = element.GetNativeElement();
                // When the native element is null or not an IRecycleView, canRecycle is null,
                // which differs from DontRecycleHierarchy, so the children are still visited.
                var canRecycle = (nativeElement as IRecycleView)?.CanRecycle();
                if (canRecycle != RecyclingResult.DontRecycleHierarchy)
                {
                    foreach (IElement child in element.GetAllChildren())
                    {
                        if (child != null)
                        {
                            RecycleNativeTree(child);
                        }
                    }

                    if (nativeElement != null)
                    {
                        element.RecycleNativeView();
                    }
                }
            }
        }

        /// <summary>
        /// Each child invalidates itself and then its own descendants through InvalidateTree, using
        /// the same childTypes and invalidation type at every level. The element passed in is not
        /// invalidated itself.
        /// </summary>
        public static void InvalidateDescendants(this IElement element,
            ElementChildTypes childTypes,
            InvalidationType invalidationType = InvalidationType.FrameBackgroundDraw)
        {
            foreach (IElement child in element.GetChildren(childTypes))
            {
                child.InvalidateTree(childTypes, invalidationType);
            }
        }

        public static void InvalidateTree(this IElement element,
            ElementChildTypes childTypes = ElementChildTypes.All,
            InvalidationType invalidationType = InvalidationType.FrameBackgroundDraw)
        {
            element.Invalidate(invalidationType);
            element.InvalidateDescendants(childTypes, invalidationType);
        }

        public static void InvalidateAllTree(this IElement element,
            InvalidationType invalidationType = InvalidationType.FrameBackgroundDraw)
        {
            var childTypes = ElementChildTypes.AllFrontEnd;
            element.InvalidateTree(childTypes, invalidationType);
        }

        /// <summary>
        /// Returns the native container's removal result, or false when coreChild is null or the
        /// parent has no native container. In the second case, the change is reported through
        /// HandleUpdateAsDummy with failureToRemoveErrorHandling.
        /// </summary>
        public static bool RemoveNativeChild(this IElement coreParent, IElement coreChild,
            ErrorHandling failureToRemoveErrorHandling = ErrorHandling.None,
            NativeElementUnregistrationHandling unregistrationHandling = NativeElementUnregistrationHandling.Recursive)
        {
            var result = false;
            if (coreChild != null)
            {
                var parentNative = coreParent.GetNativeContainerElement(ErrorHandling.None);
                if (parentNative == null)
                {
                    coreParent.HandleUpdateAsDummy(failureToRemoveErrorHandling);
                }
                else
                {
                    result = parentNative.RemoveNativeChild(coreChild);
                    // With the default Recursive handling, the child's native element and its
                    // children are unregistered after removal, as decided by
                    // ShouldUnregisterTopLevel and ShouldUnregisterChildren.
                    var unregisterTopLevel = unregistrationHandling.ShouldUnregisterTopLevel();
                    var unregisterChildren = unregistrationHandling.ShouldUnregisterChildren();
                    if (unregisterTopLevel)
                    {
                        var childNative = coreChild.GetNativeElement();
                        if (childNative != null)
                        {
                            coreChild.UnregisterNativeElement(childNative, unregisterChildren);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Off the main thread, AnyThreadAddNativeChild is used instead of AddNativeChild. Without
        /// a native container, the call does nothing.
        /// </summary>
        public static void AddNativeChild(this IElement coreParent, IElement coreChild)
        {
            var nativeParent = coreParent.GetNativeContainerElement(ErrorHandling.None);
            var isBackgroundThread = !CalculatorThreadInfo.IsMainThread();
            if (nativeParent != null)
            {
                if (isBackgroundThread)
                {
                    nativeParent.AnyThreadAddNativeChild(coreChild);
                }
                else
                {
                    nativeParent.AddNativeChild(coreChild);
                }
            }
        }

        public static void AddNativeChild(this IElement coreParent,
            IElement coreChild, RectangleF childBounds)
        {
            // This overload needs a parent whose native element implements
            // IMutableNativeElementParent.
            var nativeElementParent = coreParent.GetNativeElement() as IMutableNativeElementParent;
            if (nativeElementParent == null)
            {
                // Without such a parent, the child is laid out in the core tree only, and the
                // change is reported to the nearest IHandleDescendantTreeUpdateElement ancestor.
                coreChild.Layout(childBounds);
                coreParent.HandleUpdateAsDummy(ErrorHandling.BreakPoint);
            }
            else
            {
                // The native tree is added only when the main-thread check passes.
                if (CalculatorThreadInfo.ReturningAssertMainThread())
                {
                    nativeElementParent.AddNativeTree(coreChild, childBounds);
                }
            }
        }

        public static void InvalidateIf(this IElement element, bool condition)
        {
            if (condition)
            {
                element.Invalidate(InvalidationType.FrameBackgroundDraw);
            }
        }

        /// <summary>
        /// The order matters: layouts are cleared, the old native tree is removed and unregistered,
        /// and the child is laid out at childBounds before it is added back natively.
        /// </summary>
        public static void RedoChildNativeTree(this IElement element, IElement child, RectangleF childBounds,
            ElementChildTypes childTypes)
        {
            child.ClearLayoutTree(childTypes);
            element.RemoveNativeChild(child);
            child.Layout(childBounds);
            element.AddNativeChild(child);
        }

        public static INativelySizedNativeElement GetNativelySizedNativeElement(this IElement This,
            bool breakPointIfNull)
        {
            // Each of these lookups is a plain `as` cast of GetNativeElement, so a native element
            // without that capability gives null.
            var result = This.GetNativeElement() as INativelySizedNativeElement;
            return result;
        }

        public static INativeContainerElement GetNativeContainerElement(this IElement element,
            ErrorHandling nullHandling = ErrorHandling.None)
        {
            // On a null result, nullHandling.HandleError() runs. With the default
            // ErrorHandling.None, the method simply returns null.
            var result = element.GetNativeElement() as INativeContainerElement;
            if (result == null)
            {
                nullHandling.HandleError();
            }

            return result;
        }

        public static IScrollableNativeElement GetScrollableNativeElement(this IElement parent, bool breakPointIfNull)
        {
            var result = parent.GetNativeElement() as IScrollableNativeElement;
            return result;
        }

        public static IGetNativeScrollOffset GetNativeScrollOffsetElement(this IElement This, bool breakPointIfNull)
        {
            var result = This.GetNativeElement() as IGetNativeScrollOffset;
            return result;
        }

        public static IGetNativeListOffset GetNativeListOffsetElement(this IElement element,
            bool breakPointIfNull)
        {
            var result = element.GetNativeElement() as IGetNativeListOffset;
            return result;
        }

        public static INativeListElement GetNativeListElement(this IElement This, bool breakPointIfNull = false)
        {
            var result = This.GetNativeElement() as INativeListElement;
            return result;
        }

        public static IFocusableNativeElement GetFocusableNativeElement(this IElement This, bool breakPointIfNull)
        {
            var result = This.GetNativeElement() as IFocusableNativeElement;
            if (result == null)
            {
                // Among these capability lookups, only this one acts on breakPointIfNull, calling
                // CommonDebug.UnexpectedInputBreakpoint when the cast fails.
                if (breakPointIfNull)
                {
                    CommonDebug.UnexpectedInputBreakpoint();
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the element itself first and then recurses into each parent, passing
        /// complainIfNotFound along unchanged. Reaching the root without a WindowElement gives
        /// null.
        /// </summary>
        public static WindowElement GetWindow(this IElement element, bool complainIfNotFound = true)
        {
            var result = element as WindowElement;
            if (result == null)
            {
                var parent = element.GetParent();
                if (parent != null)
                {
                    result = element.GetParent().GetWindow(complainIfNotFound);
                }
            }

            return result;
        }

        /// <summary>
        /// Follows GetContentElement repeatedly until reaching an element that does not implement
        /// IGetContentElement, and returns that element.
        /// </summary>
        public static IElement GetEndContentElement(this IElement element)
        {
            var asGetContentElement = element as IGetContentElement;
            return asGetContentElement == null
                ? element
                : asGetContentElement.GetContentElement().GetEndContentElement();
        }

        /// <summary>
        /// Returns the first background color with an alpha above zero. An empty sequence, or one
        /// made only of fully transparent colors, gives failColor.
        /// </summary>
        public static Color GetFirstNonTransparentBackgroundColor(this IEnumerable<IElement> enumerable, Color failColor)
        {
            var enumerator = enumerable.GetEnumerator();
            var result = failColor;
            while (enumerator.MoveNext())
            {
                result = enumerator.Current.GetBackgroundColor();
                if (result.A > 0)
                {
                    break;
                }
            }

            if (result.A == 0)
            {
                result = failColor;
            }

            return result;
        }

        public static Color GetFirstNonTransparentBackgroundColor(this IElement e, Color failColor)
        {
            // The elements are searched in the order given by
            // ElementEnumerables.ContentThenAncestry.
            return ElementEnumerables.ContentThenAncestry(e).GetFirstNonTransparentBackgroundColor(failColor);
        }

        public static INativeCopyPasteElement GetNativeCopyPasteElement(this IElement element)
        {
            return element.GetNativeElement() as INativeCopyPasteElement;
        }

        public static void ShowCopyPasteMenu(this IElement element, RectangleF rect)
        {
            var cutNativeMenu = element.GetNativeCopyPasteElement();
            cutNativeMenu?.ShowCopyPasteMenu(rect);
        }

        /// <summary>
        /// Tries every value of the EditAction enum in declaration order and returns true at the
        /// first action the element can perform.
        /// </summary>
        public static bool CanPerformAnyEditAction(this IElement element)
        {
            var editValues = Enum.GetValues(typeof(EditAction));
            foreach (EditAction value in editValues)
            {
                if (element.CanPerform(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copy writes the element's copy text to the operating system buffer straight away. Paste
        /// reads the buffer asynchronously and pastes when the read finishes. Any other action does
        /// nothing.
        /// </summary>
        public static void Perform(this IGetCopyPaste element, IGetNativeObject helper,
            EditAction action)
        {
            switch (action)
            {
                case EditAction.Copy:
                    var text = element.GetCopyTextIndirect();
                    WJOperatingSystem.Current.SetCopyPasteBufferContents(text, helper);
                    break;
                case EditAction.Paste:
                    var content = WJOperatingSystem.Current.GetCopyPasteBufferContents(helper);
                    // The continuation runs only when the read completes successfully, because the
                    // options exclude cancelled and faulted tasks. Reading Result therefore does
                    // not throw here. ExecuteSynchronously makes it run on the thread that
                    // completes the task.
                    content.ContinueWith(
                        task =>
                        {
                            var result = content.Result;
                            element.PasteTo(result);
                        }, TaskContinuationOptions.ExecuteSynchronously
                        | TaskContinuationOptions.NotOnCanceled
                        | TaskContinuationOptions.NotOnFaulted);

                    break;
            }
        }

        /// <summary>
        /// Returns null when off-screen drawing is unavailable or cannot begin. Otherwise it draws
        /// the element scaled by ratio into a new bitmap.
        /// </summary>
        public static IBitmap GetMagnifiedBitmap(this IElement element, float ratio)
        {
            IBitmap result = null;
            var os = WJOperatingSystem.Current;
            if (os.CanDrawOffScreen())
            {
                var arranged = element.GetArranged();
                // Pixel dimensions are truncated by the int casts. For example, 100x50 at ratio
                // 2.5 gives 250x125.
                var pixelSize = new Size((int) (arranged.Width * ratio), (int) (arranged.Height * ratio));
                var g = os.BeginOffscreenDrawing(pixelSize, false);
                if (g != null)
                {
                    // The transforming context is disposed before EndOffscreenDrawing is called on
                    // the underlying context.
                    using (var transformedG = TransformingGraphicsContexts.GetOrCreate(g, true))
                    {
                        transformedG.SetTransform(0, 0, ratio, ratio);
                        var backgroundColor = element.GetBackgroundColor();
                        var rect = pixelSize.ToRectangleF();
                        transformedG.DrawAndFillRectangle(rect, 1, backgroundColor, backgroundColor);
                        element.LocalDraw(transformedG);
                    }

                    result = os.EndOffscreenDrawing(g);
                }
            }

            return result;
        }

        public static void ExplicitlyDrawBackground(this IElement element, GraphicsContext g)
        {
            // A fully transparent background, with alpha 0, draws nothing.
            var backgrond = element.GetBackgroundColor();
            if (backgrond.A != 0)
            {
                var arranged = element.GetArranged();
                g.DrawFilledRectangleSetsStrokeWidth(arranged, backgrond);
            }
        }

        /// <summary>
        /// The drawing is delegated to a transforming context created or fetched for g.
        /// </summary>
        public static void RecursiveDraw(this IElement element, GraphicsContext g, PointF externalDXY)
        {
            using (TransformingGraphicsContext transformingG = TransformingGraphicsContexts.GetOrCreate(g, true))
            {
                transformingG.RecursiveDraw(element);
            }
        }

        /// <summary>
        /// Builds one line: the prefix, the object name and the arranged rectangle. The measured
        /// size is added when it differs from the arranged size, followed by HIDDEN, the
        /// accessibility text when accessible, the background and any positive left padding.
        /// </summary>
        public static string DebugDescription(this IElement element, string prefix = "")
        {
            var name = ObjectNamer.NameForObject(element);
            var arranged = element.Arranged;
            var locationSize = arranged.ToShortString();
            var result = prefix + name + "  " + locationSize;

            var measure = element.Measured;
            if (measure != arranged.Size)
            {
                result += " m: " + measure.ToDebugString();
            }

            if (element.GetIsHidden())
            {
                result += " HIDDEN";
            }

            // The direct cast throws InvalidCastException if the element does not implement
            // IGetAccessibilityInfo.
            var accessibilityInfo = ((IGetAccessibilityInfo) element).GetAccessibilityInfo();
            if (accessibilityInfo != null && accessibilityInfo.IsAccessible())
            {
                result += accessibilityInfo.ToString();
            }

            var background = element.GetBackgroundColor();
            result += " " + background.ToStringTransparentEmpty();
            var paddingMag = (float) element.GetPadding().Left;
            if (paddingMag > 0)
            {
                result += " " + paddingMag;
            }

            return result;
        }

        /// <summary>
        /// When the element has a native element, the whole request is passed to it. Otherwise the
        /// delays are treated as offsets, in whole units that are multiplied by 1000 for the Timer.
        /// A delay of 0 logs the tree immediately.
        /// </summary>
        public static void DebugLog(this IElement element, params int[] delays)
        {
            if (element != null)
            {
                try
                {
                    var nativeElement = element.GetNativeElement();
                    if (nativeElement == null)
                    {
                        // Trace for delays 5, 0, 2: sorting gives 0, 2, 5, so the tree is logged
                        // now. The list 2, 5 becomes 0, 3, and a timer fires after 2 units. That
                        // call logs and then schedules one more log 3 units later, so logs happen
                        // at 0, 2 and 5.
                        var delayList = delays.ToList();
                        delayList.Sort();
                        if (delayList.Count > 0)
                        {
                            if (delayList[0] == 0)
                            {
                                element.LogStringTree(null);
                                delayList.RemoveAt(0);
                            }

                            if (delayList.Count > 0)
                            {
                                var newFirst = delayList[0];
                                delayList = delayList.Select(n => n - newFirst).ToList();
                                var timer = new Timer(_ => DebugLog(element, delayList.ToArray()), null,
                                    1000 * newFirst);
                                // The timer is added to CommonDebug.DebugTimers, so it stays
                                // referenced until it fires.
                                CommonDebug.DebugTimers.Add(timer);
                            }
                        }
                    }
                    else
                    {
                        nativeElement.DebugLog(delays);
                    }
                }
                catch (Exception e)
                {
                    // Any exception raised while logging is passed to HandleViaOS rather than
                    // propagating to the caller.
                    e.HandleViaOS();
                }
            }
        }

        /// <summary>
        /// Writes the tree below element to the debug log, one DebugDescription per line, each
        /// child indented under its parent. The children of an element whose description contains
        /// recursionStop are left out.
        /// </summary>
        public static void LogStringTree(this IElement element, string recursionStop = null)
        {
            var tree = ITreeDescriptionAdditions.ToStringTree(element,
                e => (!string.IsNullOrEmpty(recursionStop) && e.DebugDescription().Contains(recursionStop))
                    ? null
                    : e.GetAllChildren(),
                "", false, e => e.DebugDescription());
            CommonDebug.WriteLine(tree);
        }

        /// <summary>
        /// The element and its direct children, one DebugDescription per line.
        /// </summary>
        public static string ToShallowStringTree(this IElement element)
        {
            var result = ITreeDescriptionAdditions.ToStringTree(element,
                e => e == element ? e.GetAllChildren() : null,
                "", false, e => e.DebugDescription());
            return result;
        }

        public static bool LayoutSanityCheck(this IElement element, bool requireArrangedContainsMeasured,
            ElementChildTypes childTypes = ElementChildTypes.All, bool zeroOK = false,
            bool flagElementOnFailure = true, ErrorHandling failureHandling = ErrorHandling.BreakPoint)
        {
            var result = true;
            return result;
        }

        public static void VerifyTreeIntegrity(this IElement coreElement)
        {
            var nativeElement = coreElement.GetNativeElement();
            var nativeElementsModel = nativeElement?.GetModel();
            // A missing native element counts as a mismatch through the ?? false fallback.
            var treeMatches = nativeElement?.ChildModelsMatchModelChildren(ElementChildTypes.All, true) ?? false;
            if (!treeMatches)
            {
                coreElement.ToShallowStringTree();
                nativeElement?.ChildModelsMatchModelChildren(ElementChildTypes.All, true);
            }
        }

        public static void KillTree(this IElement element)
        {
        }

        public static void ComplainIfKilled(this IElement element)
        {
        }

        /// <summary>
        /// The element and all its descendants are visited; childrenFirst chooses whether each
        /// element runs after or before its children.
        /// </summary>
        public static void ActOnTree(this IElement element, Action<IElement> action,
            ElementChildTypes childTypes, bool childrenFirst)
        {
            if (!childrenFirst)
            {
                action(element);
            }

            // The same childTypes are used at every level of the recursion.
            foreach (var child in element.GetChildren(childTypes))
            {
                child.ActOnTree(action, childTypes, childrenFirst);
            }

            if (childrenFirst)
            {
                action(element);
            }
        }

        /// <summary>
        /// Fills the first two type arguments of the three-type FindAncestor overload with
        /// IElement.
        /// </summary>
        public static T FindAncestor<T>(this IElement element,
            ErrorHandling errorHandling = ErrorHandling.BreakPoint) where T : IElement
        {
            return element.FindAncestor<IElement, IElement, T>(errorHandling);
        }


        /// <summary>
        /// Searches downward from the last child, which is treated as topmost, toward index 0. The
        /// point must be in the same coordinates as the children's Arranged rectangles. The method
        /// returns the first index whose rectangle contains the point, or -1 when none does.
        /// </summary>
        public static int IndexOfTopmostChildContainingPoint(this IElement element, PointF point,
            List<IElement> children, int searchDownwardsFromIndex = -1)
        {
            // The sentinel value -1 means "start at the last child". An empty list then starts at
            // -1 and returns -1 at once.
            if (searchDownwardsFromIndex == -1)
            {
                searchDownwardsFromIndex = children.Count - 1;
            }

            while (searchDownwardsFromIndex >= 0)
            {
                var child = children[searchDownwardsFromIndex];
                if (child.Arranged.Contains(point))
                {
                    break;
                }

                searchDownwardsFromIndex--;
            }

            return searchDownwardsFromIndex;
        }

        /// <summary>
        /// Hit-tests with the first point only, while every point is translated into each covering
        /// child's coordinates. The deepest covering elements are yielded first and the element
        /// itself last. Hidden children are skipped, and an empty point list yields just the
        /// element.
        /// </summary>
        public static IEnumerable<LocationsWithinElement> DescendantsCoveringPoint(this IElement element,
            List<PointF> points)
        {
            var children = element.GetDefaultChildren().ToList();
            children.Reverse(); // search in order looking for element nearest the top!
            if (points.IsNonempty())
            {
                var point = points.First();
                foreach (var child in children)
                {
                    if (!child.GetIsHidden())
                    {
                        var arranged = child.Arranged;
                        if (arranged.Contains(point))
                        {
                            // Subtracting the child's location converts the points from this
                            // element's coordinates into the child's coordinates.
                            var reduced = points.Minus(child.Arranged.Location).ToList();
                            foreach (var recursed in child.DescendantsCoveringPoint(reduced))
                            {
                                yield return recursed;
                            }
                        }
                    }
                }
            }

            yield return new LocationsWithinElement(element, points);
        }

        /// <summary>
        /// Sums the padding offset and arranged location of each element from this one up to, but
        /// not including, the ancestor. For example, one step with location (10,5) and padding
        /// (2,2) gives (12,7). The same element gives (0,0). An ancestor not in the chain,
        /// including null, gives NaN.
        /// </summary>
        public static PointF DXYToAncestor(this IElement element, IElement ancestor)
        {
            var result = default(PointF);
            while (element != null && element != ancestor)
            {
                var DXY = element.DXY();
                var location = element.Arranged.Location;
                result = result.Plus(DXY.Plus(location));
                element = element.GetParent();
            }

            if (element == null)
            {
                result = PointFAdditions.NaN;
            }

            return result;
        }

        /// <summary>
        /// The element's arranged size, placed at its offset within the given ancestor. The
        /// location is NaN when the ancestor is not found.
        /// </summary>
        public static RectangleF ArrangedRelativeToAncestor(this IElement element, IElement ancestor)
        {
            var arranged = element.GetArranged();
            var size = arranged.Size;
            var dxy = element.DXYToAncestor(ancestor);
            return new RectangleF(dxy, size);
        }

        /// <summary>
        ///     Returns false if render data not found
        /// </summary>
        /// <param name="element"></param>
        /// <param name="handling"></param>
        /// <returns></returns>
        public static bool HandleUpdateAsDummy(this IElement element, ErrorHandling handling)
        {
            var result = false;
            // The nearest ancestor that can take descendant-tree updates is found with the same
            // handling. If none exists, handling.HandleError() runs here before false is returned.
            var updateElement = element.FindAncestor<IHandleDescendantTreeUpdateElement>(handling);
            if (updateElement == null)
            {
                handling.HandleError();
            }
            else
            {
                updateElement.DescendantTreeWasUpdated();
                result = true;
            }

            return result;
        }

        public static IElement FirstDescendant(this IElement ancestor, Predicate<IElement> predicate,
            bool notFoundIsABug = true)
        {
            // The local function adapts GetAllChildren for AbstractTrees, so the search covers
            // every child kind.
            IEnumerable<IElement> GetChildren(IElement e)
            {
                return e.GetAllChildren();
            }

            var result = AbstractTrees.FirstDescendant(ancestor, predicate, GetChildren, notFoundIsABug);
            return result;
        }

        public static T FirstDescendant<T>(this IElement ancestor, Predicate<T> predicate = null,
            bool notFoundIsABug = true) where T : IElement
        {
            // A null predicate matches any element of type T.
            if (predicate == null)
            {
                predicate = _ => true;
            }

            // The type test comes before the predicate, so the predicate only ever sees elements
            // that are T. A non-matching result falls back to default(T).
            var newPred = new Predicate<IElement>(e => e is T && predicate((T) e));
            var element = FirstDescendant(ancestor, newPred, notFoundIsABug);
            T result;
            if (element is T)
            {
                result = (T) element;
            }
            else
            {
                result = default(T);
            }

            return result;
        }
    }
}
