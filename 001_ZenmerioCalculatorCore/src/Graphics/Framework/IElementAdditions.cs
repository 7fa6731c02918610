/*
 * Extension methods that give every IElement tree-wide operations and layout helpers. The tree
 * walks recurse through GetChildren, which gathers default, scroll-content, list-cell and drawer
 * children according to ElementChildTypes flags. These walks clear layouts and caches, pause,
 * resume, invalidate, recycle native views and print debug trees. The layout helpers read Measured
 * and Arranged values left by earlier measure and arrange passes, use the padding offsets from DX,
 * DY and DXY, and call Arrange on children with frames in the parent's content coordinates. The
 * native helpers cast the element's native counterpart to the needed interface before adding,
 * removing, unregistering or recycling it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public static class IElementAdditions
    {
        /// <summary>
        /// Pre-order: the element's own layout is cleared before ClearDescendantLayouts recurses
        /// back into this method for each child of the requested kinds.
        /// </summary>
        public static void ClearLayoutTree(this IElement element, ElementChildTypes childTypes)
        {
            element.ClearLayout();
            element.ClearDescendantLayouts(childTypes);
        }



        public static void ClearDescendantLayouts(this IElement element, ElementChildTypes childTypes)
        {
            var children = element.GetChildren(childTypes);

            foreach (var child in children) {
                child.ClearLayoutTree(childTypes);
            }
        }


        /// <summary>
        /// Post-order, unlike ClearLayoutTree: every descendant's caches are cleared before the
        /// element's own ClearAllCaches runs.
        /// </summary>
        public static void ClearAllCachesTree(this IElement element, ElementChildTypes childTypes)
        {
            var children = element.GetChildren(childTypes);

            foreach (var child in children) {
                child.ClearAllCachesTree(childTypes);
            }

            element.ClearAllCaches();
        }




        /// <summary>
        /// Pauses the element before its children and walks GetAllChildren (ElementChildTypes.All)
        /// instead of taking flags; ResumeTree follows the same order.
        /// </summary>
        public static void PauseTree(this IElement element)
        {
            element.Pause();

            var allChildren = element.GetAllChildren();
            foreach (var child in allChildren) {
                child.PauseTree();
            }
        }

        public static void ResumeTree(this IElement element)
        {
            element.Resume();


            var allChildren = element.GetAllChildren();
            foreach (var child in allChildren) {
                child.ResumeTree();
            }
        }




        /// <summary>
        /// Reads each default child's Measured size, so children must already be measured. Width is
        /// the widest child and height the sum: children of 40x10 and 60x20 give 60x30, and no
        /// children give 0x0.
        /// </summary>
        public static SizeL MeasureSelfAsColumnAfterMeasuringChildren(this IElement element, SizeF internalAvailable)
        {
            var children = element.GetDefaultChildren();

            float totalHeight = 0;
            float maxWidth = 0;
            foreach (var child in children) {
                var childMeasurement = child.Measured;

                maxWidth = Math.Max(maxWidth, childMeasurement.Width);

                var height = childMeasurement.Height;
                totalHeight += height;
            }

            var measuredSize = new SizeL(maxWidth, totalHeight);
            return measuredSize;
        }




        /// <summary>
        /// Same precondition as the column version: the children's Measured sizes are combined with
        /// CombineInRow, and the result goes through Intersection with internalAvailable before
        /// being wrapped as a SizeL.
        /// </summary>
        public static SizeL MeasureSelfAsRowAfterMeasuringChildren(this IElement element, SizeF internalAvailable)
        {
            var children = element.GetDefaultChildren();

            // Combine child frames together horz.
            var childSizes = children.Select(child => child.Measured).ToList();

            var combinedChildrenSize = childSizes.CombineInRow();

            var intersecedChildrenSize = internalAvailable.Intersection(combinedChildrenSize);
            var measuredSize = new SizeL(intersecedChildrenSize);
            return measuredSize;
        }




        /// <summary>
        /// Requires the native element to implement INativelySizedNativeElement, because the size
        /// is read from that cast's result.
        /// </summary>
        public static void GetSizeFromNativeElement(this IElement coreElement, SizeF available)
        {
            var nativeElement = coreElement.GetNativelySizedNativeElement(breakPointIfNull: true);

            var size = nativeElement.GetNativeSize();

            coreElement.Width = size.Width;
            coreElement.Height = size.Height;
        }



        /// <summary>
        /// Splits the full arranged height, rounded to whole pixels, among the children by weight
        /// through SplitProportionally, then stacks them. Unlike ArrangeChildrenInRow, this starts
        /// from Arranged.Size, which includes padding, not InternalArrangedSize.
        /// </summary>
        public static void ArrangeChildrenInColumn(this IElement This, IEnumerable<ILayout> children, params float[] weights)
        {
            var arrangedSize = This.Arranged.Size;
            var pixelHeight = arrangedSize.Height.RoundToInt();
            var pixelHeights = pixelHeight.SplitProportionally(weights);

            This.ArrangeChildrenInColumnPixels(children, pixelHeights.ToArray());
        }

        public static void ArrangeChildrenInColumn(this IElement This, IEnumerable<ILayout> children, IEnumerable<float> weights)
        {
            This.ArrangeChildrenInColumn(children, weights.ToArray());
        }

        /// <summary>
        /// Each child gets the full arranged width and its own height, starting where the previous
        /// one ended: heights 30 and 50 give frames at y 0 and y 30. A null child is skipped, but
        /// its height still advances currentY, leaving a gap. pixelHeights needs an entry for every
        /// child.
        /// </summary>
        public static void ArrangeChildrenInColumnPixels(this IElement This, IEnumerable<ILayout> children, params int[] pixelHeights)
        {
            var list = children.ToList();

            var size = This.Arranged.Size;
            var width = size.Width;


            var currentY = 0f;

            for (int i = 0; i < list.Count; ++i) {

                var child = list[i];

                var pixelHeight = pixelHeights[i];

                if (child != null) {

                    var arrange = new RectangleF(0, currentY, width, pixelHeight);
                    child.Arrange(arrange);
                }

                currentY += pixelHeight;
            }
        }

        public static void ArrangeChildrenInColumnPixels(this IElement This, IEnumerable<ILayout> children, IEnumerable<int> pixelHeights)
        {
            This.ArrangeChildrenInColumnPixels(children, pixelHeights.ToArray());
        }


        /// <summary>
        /// Gives every child weight 1, so the row width is split as evenly as SplitProportionally
        /// allows. The children sequence is enumerated by Count here and again by ToList in
        /// ArrangeChildrenInRowPixels.
        /// </summary>
        public static void ArrangeChildrenInEqualSpacedRow(this IElement This, IEnumerable<ILayout> children)
        {
            var count = children.Count();
            var weights = new float[count];
            for (int i = 0; i < count; ++i) {
                weights[i] = 1;
            }

            This.ArrangeChildrenInRow(children, weights);
        }

        /// <summary>
        /// Splits the content width (arranged width minus padding), rounded to whole pixels, among
        /// the children by weight.
        /// </summary>
        public static void ArrangeChildrenInRow(this IElement This, IEnumerable<ILayout> children, params float[] weights)
        {
            var arrangedSize = This.InternalArrangedSize();
            var pixelWidth = arrangedSize.Width.RoundToInt();
            var pixelWidths = pixelWidth.SplitProportionally(weights);

            This.ArrangeChildrenInRowPixels(children, pixelWidths.ToArray());
        }

        public static void ArrangeChildrenInRow(this IElement This, IEnumerable<ILayout> children, IEnumerable<float> weights)
        {
            This.ArrangeChildrenInRow(children, weights.ToArray());
        }



        /// <summary>
        /// Lays children left to right from x 0, each as tall as SizeForChildren.Height; widths 20
        /// and 30 put the second child at x 20. A null child keeps its slot empty, and widths needs
        /// an entry for every child.
        /// </summary>
        public static void ArrangeChildrenInRowPixels(this IElement This, IEnumerable<ILayout> children, params int[] widths)
        {
            var list = children.ToList();

            var size = This.SizeForChildren;
            var height = size.Height;

            var currentX = 0f;

            for (int i = 0; i < list.Count; ++i) {

                var child = list[i];

                var width = widths[i];

                if (child != null) {

                    var arrange = new RectangleF(currentX, 0, width, height);
                    child.Arrange(arrange);
                }

                currentX += width;
            }
        }

        public static void ArrangeChildrenInRowPixels(this IElement This, IEnumerable<ILayout> children, IEnumerable<int> widths)
        {
            var array = widths.ToArray();
            This.ArrangeChildrenInRowPixels (children, array);
        }

        /// <summary>
        /// Turns totalWidth into pixel widths with the SplitProportionally overload for nullable
        /// entries, then arranges them as a row.
        /// </summary>
        public static void ArrangeChildrenInRowPixels(this IElement This, IEnumerable<ILayout> children, List<int?> widths, int totalWidth)
        {
            var sizes = totalWidth.SplitProportionally(widths);
            This.ArrangeChildrenInRowPixels(children, sizes);
        }





        /// <summary>
        /// Width and height are the measured size capped by the outer rect and then raised to the
        /// minimum; the float.MinValue defaults leave the cap unchanged. Measured 120x40 in a
        /// 100x60 rect gives 100x40, or 100x50 with minHeight 50. RectangleWithNail then places
        /// that size and takes the outer nail coordinates before the element's own.
        /// </summary>
        public static RectangleF RectWithNail(
            this IElement element,
            RectangleF outerRect, 
            float nailMyX, 
            float nailMyY, 
            float nailOuterX, 
            float nailOuterY, 
            float minWidth = float.MinValue,
            float minHeight = float.MinValue)
        {
            var measured = element.Measured;

            var measuredWidth = measured.Width;
            var measuredHeight = measured.Height;

            var outerWidth = outerRect.Width;
            var outerHeight = outerRect.Height;

            var width = Math.Min(measuredWidth, outerWidth);
            var useWidth = Math.Max(width, minWidth);
            var height = Math.Min(measuredHeight, outerHeight);
            var useHeight = Math.Max(height, minHeight);

            var rect = outerRect.RectangleWithNail(new SizeF(useWidth, useHeight), nailOuterX, nailOuterY, nailMyX, nailMyY);
            return rect;
        }

        public static void ArrangeWithNail(
            this IElement element,
            RectangleF outerRect,
            SizeF mySize,
            float nailMyX,
            float nailMyY,
            float nailOuterX,
            float nailOuterY)
        {
        }

        /// <summary>
        /// Arranges the element at the rect that RectWithNail computes.
        /// </summary>
        public static void ArrangeWithNail(
            this IElement element,
            RectangleF outerRect, 
            float nailMyX, 
            float nailMyY, 
            float nailOuterX, 
            float nailOuterY,
            float minWidth = float.MinValue,
            float minHeight = float.MinValue)
        {
            var rect = element.RectWithNail( outerRect, nailMyX, nailMyY, nailOuterX, nailOuterY, minWidth, minHeight);
            element.Arrange (rect);
        }

        /// <summary>
        /// Converts outerSize to a rect with ToRectangleF and arranges the element within it.
        /// </summary>
        public static void ArrangeWithNail(
            this IElement element,
            SizeF outerSize,
            float nailMyX,
            float nailMyY,
            float nailOuterX,
            float nailOuterY,
            float minWidth = float.MinValue,
            float minHeight = float.MinValue)
        {
            var outerRect = outerSize.ToRectangleF();
            element.ArrangeWithNail(outerRect, nailMyX, nailMyY, nailOuterX, nailOuterY, minWidth, minHeight);
        }



        //Defaults to centered relative to parent's size.
        public static void CenterChild(this IElement parent, IElement child, SizeF? parentSize = null, SizeF? childSize = null)
        {
            // Both optional sizes are passed through unchanged to the Center strategy.
            var strategy = ChildArrangeStrategies.Center;
            strategy.ArrangeChild ( parent, child, parentSize, childSize);
        }

        public static void ArrangeChildTopLeft(this IElement parent, IElement child, SizeF? childSize = null)
        {
            // The TopLeft strategy gets no parent size, only the optional child size.
            var strategy = ChildArrangeStrategies.TopLeft;
            strategy.ArrangeChild ( parent, child, null, childSize);
        }





        /// <summary>
        /// Keeps the arranged size but moves the origin to minus the top-left padding, giving the
        /// element's frame in its own content coordinates, which start after the padding. Padding
        /// left 8 and top 4 with a 100x50 arrangement give (-8, -4, 100, 50).
        /// </summary>
        public static RectangleF Bounds(this IElement This)
        {
            var rect = This.Arranged;

            var padding = This.GetPadding();

            var location = new PointF(-(float)padding.Left, -(float)padding.Top);
            rect.Location = location;

            return rect;
        }




        public static LinearMeasure InternalArrangedHeight(this IElement element)
        {
            // Arranged height less the padding's LinearHeight, with the subtraction done on
            // LinearMeasure values before any float conversion.
            var arrangedHeight = (LinearMeasure) element.Arranged.Height;
            var paddingHeight = element.GetPadding().LinearHeight();

            var useHeight = arrangedHeight - paddingHeight;
            return useHeight;
        }
        public static LinearMeasure InternalArrangedWidth(this IElement element)
        {
            var arrangedWidth = (LinearMeasure) element.Arranged.Width;
            var paddingWidth = element.GetPadding().LinearWidth();

            var useWidth = arrangedWidth - paddingWidth;
            return useWidth;
        }
        /// <summary>
        /// The size left for content once padding is removed; ContentFrame and ArrangeChildrenInRow
        /// build on it.
        /// </summary>
        public static SizeF InternalArrangedSize(this IElement element)
        {
            var width = (float) element.InternalArrangedWidth();
            var height = (float) element.InternalArrangedHeight();

            var size = new SizeF(width, height);
            return size;
        }

        public static RectangleF ContentFrame(this IElement element)
        {
            var size = element.InternalArrangedSize();
            var frame = new RectangleF(new PointF(), size);
            return frame;
        }

        /// <summary>
        /// Starts from the arranged size at the origin and shifts it with Minus by the padding
        /// offset from DXY.
        /// </summary>
        public static RectangleF OuterFrame(this IElement element)
        {
            var arranged = element.Arranged;
            var outerFrame = new RectangleF(new PointF(), arranged.Size);

            var dxy = element.DXY();

            var innerFrame = outerFrame.Minus(dxy);

            return innerFrame;
        }


        public static float DX(this IElement element)
        {
            var padding = element.GetPadding().Left;
            return (float) padding;
        }

        public static float DY(this IElement element)
        {
            var padding = element.GetPadding().Top;
            return (float) padding;
        }

        /// <summary>
        /// The top-left padding offset as a point. BorderedElement adds it to child frames, and
        /// OuterFrame subtracts it to step back out of content coordinates.
        /// </summary>
        public static PointF DXY(this IElement element)
        {
            var dx = element.DX();
            var dy = element.DY();

            var dxy = new PointF(dx, dy);
            return dxy;
        }



        /// <summary>
        /// Concatenates the requested kinds in a fixed order: default, scroll content, existing
        /// list cells, drawer. Each Get call runs now but the Concat result is lazy, and nothing
        /// removes a child that appears under more than one kind.
        /// </summary>
        public static IEnumerable<IElement> GetChildren(this IElement element, ElementChildTypes childTypes)
        {

            var combined = Enumerable.Empty<IElement>();

            var needDefault = childTypes.HasDefault();
            if (needDefault)
            {
                var defaultChildren = element.GetDefaultChildren();
                combined = combined.Concat(defaultChildren);
            }

            var needScrollContent = childTypes.HasScrollViewContent();
            if (needScrollContent)
            {
                var scrollContentChildren = element.GetScrollContentChildren();
                combined = combined.Concat(scrollContentChildren);
            }

            var needListViewCell = childTypes.HasListViewCell();
            if (needListViewCell)
            {
                var existingListViewCellChildren = element.GetExistingListCellChildren();
                combined = combined.Concat(existingListViewCellChildren);
            }

            var needDrawer = childTypes.HasDrawer();
            if (needDrawer)
            {
                var drawerChildren = element.GetDrawerChildren();
                combined = combined.Concat(drawerChildren);
            }

            return combined;
        }


        public static IEnumerable<IElement> GetAllChildren(this IElement element)
        {
            var children = element.GetChildren(ElementChildTypes.All);
            return children;
        }







        /// <summary>
        /// Does nothing when the native element does not implement IRecycleView.
        /// </summary>
        public static void RecycleNativeView(this IElement element)
        {
            var nativeElement = element.GetNativeElement();
            var recyclable = nativeElement as IRecycleView;
            if (recyclable != null)
            {
                recyclable.Recycle ();
            }
        }


        /// <summary>
        /// A null element or null native element ends the walk for that subtree. When CanRecycle
        /// reports Ancestor, the subtree is left as it is. Otherwise, including when the native
        /// element lacks IRecycleView and the check yields null, all children are recycled first
        /// and then the element itself.
        /// </summary>
        public static void RecycleNativeTree(this IElement element)
        {
            if (element == null)
            {
                return;
            }

            var nativeElement = element.GetNativeElement();

            if (nativeElement != null)
            {
                var recyclableness = nativeElement as IRecycleView;
                var canRecycle = recyclableness?.CanRecycle();
                if (canRecycle != RecyclingResult.Ancestor)
                {
                    foreach (var child in element.GetAllChildren())
                    {
                        if (child != null)
                        {
                            child.RecycleNativeTree();
                        }
                    }


                    element.RecycleNativeView();
                }
            }
        }



        public static void InvalidateDescendants(this IElement This, ElementChildTypes childTypes)
        {
            var children = This.GetChildren(childTypes);

            foreach (var child in children) {
                child.InvalidateTree(childTypes);
            }
        }


        public static void InvalidateTree(this IElement This, ElementChildTypes childTypes)
        {
            This.Invalidate ();
            This.InvalidateDescendants(childTypes);
        }

        public static void InvalidateAllTree(this IElement element)
        {
            var childTypes = ElementChildTypes.All;
            element.InvalidateTree(childTypes);
        }
            


        /// <summary>
        /// Returns false without unregistering anything when the parent has no native container.
        /// Otherwise the removal result is returned, and any unregistration the handling asks for
        /// runs whatever that result was, with a flag saying whether children are unregistered too.
        /// </summary>
        public static bool RemoveNativeChild(this IElement coreParent, IElement coreChild, bool breakOnFailureToRemove, NativeElementUnregistrationHandling unregistrationHandling)
        {
            var nativeParent = coreParent.GetNativeContainerElement(breakOnFailureToRemove);
            bool result = false;
            if (nativeParent != null) {

                result = nativeParent.RemoveNativeChild(coreChild);

                var unregisteringTopLevel = unregistrationHandling.ShouldUnregisterTopLevel();
                var unregisteringChildren = unregistrationHandling.ShouldUnregisterChildren();

                if (unregisteringTopLevel)
                {
                    var nativeChild = coreChild.GetNativeElement();
                    if (nativeChild != null)
                    {
                        coreChild.UnregisterNativeElement(nativeChild, unregisteringChildren);
                    }
                }

            }

            return result;
        }



        /// <summary>
        /// Silently skips parents whose native element is not a container.
        /// </summary>
        public static void AddNativeChild(this IElement coreParent, IElement coreChild)
        {
            var nativeParent = coreParent.GetNativeContainerElement(breakPointIfNull: false);
            if (nativeParent != null) {
                nativeParent.AddNativeChild(coreChild);
            }
        }




        public static void InvalidateIf(this IElement element, bool condition)
        {
            if (condition) {
                element.Invalidate ();
            }
        }





        /// <summary>
        /// Rebuilds one child's native side in order. The child's layout and caches of the chosen
        /// kinds are cleared, its native element is removed and unregistered recursively, and it is
        /// laid out in childBounds. Only then is it added back to the native parent, so it returns
        /// with its new layout.
        /// </summary>
        public static void RedoChildNativeTree(this IElement element, IElement child, RectangleF childBounds, ElementChildTypes childTypes)
        {

            child.ClearLayoutTree(childTypes);
            child.ClearAllCachesTree(childTypes);
            element.RemoveNativeChild(child, breakOnFailureToRemove: false, unregistrationHandling: NativeElementUnregistrationHandling.Recursive);
            child.Layout(childBounds);

            element.AddNativeChild(child);
        }





        /// <summary>
        /// Returns null when the native element is null or lacks the interface; the same holds for
        /// the three casts below.
        /// </summary>
        public static INativelySizedNativeElement GetNativelySizedNativeElement(this IElement This, bool breakPointIfNull)
        {
            var nativeElement = This.GetNativeElement();
            var nativelySized = nativeElement as INativelySizedNativeElement;
            return nativelySized;
        }



        public static INativeContainerElement GetNativeContainerElement(this IElement This, bool breakPointIfNull)
        {
            var nativeElement = This.GetNativeElement();
            var container = nativeElement as INativeContainerElement;
            return container;
        }


        public static IGetNativeScrollOffset GetNativeScrollOffsetElement(this IElement This, bool breakPointIfNull)
        {
            var nativeElement = This.GetNativeElement();
            var scrollOffset = nativeElement as IGetNativeScrollOffset;
            return scrollOffset;
        }


        public static INativeListElement GetNativeListElement(this IElement This, bool breakPointIfNull)
        {
            var nativeElement = This.GetNativeElement();
            var list = nativeElement as INativeListElement;
            return list;
        }



        /// <summary>
        /// Like the casts above, but hits a debug breakpoint first when the cast fails and
        /// breakPointIfNull is set; null is still returned.
        /// </summary>
        public static IFocusableNativeElement GetFocusableNativeElement(this IElement This, bool breakPointIfNull)
        {
            var nativeElement = This.GetNativeElement();
            var focusable = nativeElement as IFocusableNativeElement;
            if (focusable == null && breakPointIfNull)
            {
                CommonDebug.UnexpectedInputBreakpoint();
            }
            return focusable;
        }




        /// <summary>
        /// Walks up through GetParent until an element is a WindowElement; returns null when the
        /// root is reached without one.
        /// </summary>
        public static WindowElement GetWindow(this IElement element)
        {
            var windowElement = element as WindowElement;
            if (windowElement == null) {
                var parent = element.GetParent ();
                if (parent != null) {
                    windowElement = parent.GetWindow ();
                }
            }
            return windowElement;
        }


        /// <summary>
        /// Follows the GetContentElement chain to the first element that does not implement
        /// IGetContentElement. A null content element ends the chain with null, since the extension
        /// call on null fails the cast and returns it.
        /// </summary>
        public static IElement GetEndContentElement (this IElement element)
        {
            var contentElement = element as IGetContentElement;
            if (contentElement != null) {
                var content = contentElement.GetContentElement ();
                return content.GetEndContentElement ();
            } else {
                return element;
            }
        }



        /// <summary>
        /// Only a fully transparent color (alpha 0) sends the search into the content element; with
        /// no content element, the transparent color itself is returned.
        /// </summary>
        public static Color GetFirstNontransparentBackgroundColor(this IElement element)
        {

            var result = element.BackgroundColor;
            if (result.A == 0)
            {
                var contentElement = element as IGetContentElement;
                if (contentElement != null)
                {
                    var child = contentElement.GetContentElement();
                    if (child != null)
                    {
                        result = child.GetFirstNontransparentBackgroundColor();
                    }
                }
            }

            return result;
        }



        #region Debug

        /// <summary>
        /// Built from the prefix, the object name, two spaces and the arranged frame's short
        /// string, with " HIDDEN" appended for hidden elements.
        /// </summary>
        public static string DebugDescription(this IElement This, string prefix)
        {
            var name = ObjectNamer.NameForObject(This);
            var bounds = This.Arranged;
            var topLeftDescription = bounds.ToShortString();
            var result = prefix + name + "  " + topLeftDescription;

            if (This.GetIsHidden())
            {
                result += " HIDDEN";
            }

            return result;
        }




        /// <summary>
        /// An entry containing any stop text gets "|||" appended and its children are not listed.
        /// Otherwise each child follows on its own line with two more spaces of indent, and null
        /// children print as "null", so a root with two leaf children yields three lines.
        /// </summary>
        public static string ToStringTree(this IElement This, string prefix = "", params string[] stops)
        {
            var entry = DebugDescription(This, prefix);

            bool stop = false;

            foreach (var text in stops)
            {
                if (entry.IndexOf(text) != -1)
                {
                    stop = true;
                    entry += "|||";
                    break;
                }
            }



            var newPrefix = prefix + "  ";
            string result = entry;


            if (!stop)
            {
                var allChildren = This.GetAllChildren();
                foreach (var child in allChildren)
                {
                    string tree;
                    if (child == null)
                    {
                        tree = newPrefix + "null";
                    }
                    else
                    {
                        tree = child.ToStringTree(newPrefix, stops);
                    }

                    result = result + "\n" + tree;
                }
            }

            return result;
        }


        public static void LogStringTree(this IElement element, params string[] stops)
        {
            var tree = element.ToStringTree(stops:stops);
        }

        public static void LogStringTreeIf(this IElement element, bool condition)
        {
            if (condition)
            {
                element.LogStringTree();
            }
        }


        /// <summary>
        /// Without a native element, the core tree string is built instead of asking the native
        /// element to log with the given delays.
        /// </summary>
        public static void DebugLog (this IElement element, params int[] delays)
        {
            var nativeElement = element.GetNativeElement ();

            if (nativeElement == null) {
                element.LogStringTree ();
            } else {
                nativeElement.DebugLog (delays);
            }
        }

        #endregion

    }

}
