/*
 * Renders a list section model as an Android scroll view whose single child is a vertical
 * LinearLayout. That layout holds one cell container per model row, and each container is followed
 * by a gray separator view 2 pixels tall. Rows are built only when the model's arranged width is
 * positive. Otherwise a post-arrange action is left on the model, and it rebuilds the rows on the
 * UI thread once the model is arranged. The model's suggested scroll is applied after a global
 * layout pass and on later model requests, and only once the view and its content both have
 * non-zero size. CellContainers and Separators grow together in AddCell and are trimmed together,
 * so rows can be removed from the top or cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Views;
using Android.Widget;
using Color = Android.Graphics.Color;
using Zenmerio.Calculator.Droid.ElementViews;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidScrollListView : ScrollView, INativeScrollListElement, IAndroidListElement, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Row containers in display order, added by AddCell. Index 0 is the current top row, which
        /// is model row 0 until RemoveTopNRows drops rows.
        /// </summary>
        public List<AndroidElementContainerLayout> CellContainers { get; } = new List<AndroidElementContainerLayout>();

        /// <summary>
        /// One separator per added cell, in the same order as CellContainers, so both lists can be
        /// trimmed by the same count.
        /// </summary>
        public List<View> Separators { get; } = new List<View>();

        public AndroidScrollListView(Context context, ListViewSectionModel model) : base(context)
        {
            Model = model;
            VersionNumber = model.VersionNumber;
            // Passing true lets row creation wait for the model to be arranged instead of failing
            // outright.
            CreateChildren(true);
            UpdateVisibilityFromModel();
            this.UpdateBackgroundColorFromModel();
            ObserveLayout();
        }

        public int VersionNumber { get; set; }

        #region INativeListElement

        /// <inheritdoc />
        public int GetTopVisibleRow()
        {
            // Walks the cells in row order and returns the index of the first one whose
            // container's bottom lies below the scroll offset. Example: container bottoms of 100,
            // 200 and 300 with an offset of 150 return 1. If no container qualifies, the result is
            // the last index, or -1 when there are no cells. Cells with no parent are still
            // counted.
            int scrollOffset = ComputeVerticalScrollOffset();
            var nativeCells = GetNativeElementChildren();
            int rowIndex = 0; 
            foreach (var nativeChild in nativeCells)
            {
                var nativeAndroid = nativeChild as View;
                View parentView = nativeAndroid.Parent as View;
                if (parentView != null)
                {
                    var bottom = parentView.Bottom;
                    if (bottom > scrollOffset)
                    {
                        return rowIndex;
                    }
                }
                rowIndex++;
            }
            return rowIndex - 1;
        }

        /// <inheritdoc />
        public IListViewScrollPosition GetNativeListOffset()
        {
            // Reports the whole list position as one raw pixel offset, not as a row and an offset
            // within it.
            float offset = ComputeVerticalScrollOffset();
            var list = ListViewScrollPositions.FromOffset(offset);
            return list;
        }


        #endregion

        #region IInvalidatable ===========================================================
        /// <summary>
        /// Bit field for what pending invalidations we have
        /// </summary>
        public InvalidationType PendingInvalidations { get; set; }


        public ListViewSectionModel GetListViewSectionModel()
        {
            return Model;
        }

        public float GetRowLeading()
        {
            return 1;
        }

        public IListSelectionHandler ListContext
        {
            get
            {
                var model = Model;
                // The model holds the selection handler weakly, so this returns null once the
                // handler is gone, and callers must allow for null.
                WeakReference<IListSelectionHandler> targetRef = model.ListContext;
                IListSelectionHandler result;
                targetRef.TryGetTarget(out result);
                return result;
            }
        }

        #endregion

        #region Layout Notification

        public void ObserveLayout()
        {
            // ContentLayout stays null until CreateChildren succeeds, so no listener is registered
            // before the rows exist.
            var layout = ContentLayout;
            if (layout != null)
            {
                layout.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }
        }

        public void OnGlobalLayout()
        {
            var layout = ContentLayout;
            // Applies the suggested scroll after the layout pass has given sizes, then
            // unregisters, so each registration triggers only one scroll.
            ScrollFromModel();
            layout.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
        }

        #endregion

        public static AndroidScrollListView GetOrCreate(ViewGroup parent, ListViewSectionModel model)
        {
            // Always creates a new view and appends it to the parent; it never looks for an
            // existing one.
            var scrollView = new AndroidScrollListView(parent.Context, model);
            parent.AddView(scrollView);
            return scrollView;
        }

        public void OnItemClick(int position)
        {
            var model = ListContext;
            var current = Model[position];
            model?.SelectItem(current, position, null);
        }

        /// <summary>
        /// Each read builds a fresh list from every container's NativeView. It reflects
        /// CellContainers at that moment, and changes made to the returned list are not kept.
        /// </summary>
        public List<INativeElement> NativeElementChildren
        {
            get
            {
                var views = CellContainers;
                var nativeElements = new List<INativeElement>();
                foreach (var view in views)
                {
                    var nativeElement = view.NativeView;
                    nativeElements.Add(nativeElement);
                }
                return nativeElements;
            }
        }

        public void NativeReload()
        {
            this.RunOnUIThread(() =>
            {
                // RunOnUIThread makes the view changes happen on the UI thread whatever thread
                // calls this.
                this.Reload(false);
            });
        }

        public void ModelWasArranged()
        {
            var model = Model;
            // The hook is cleared first so it fires once. Rebuilding with canDelay false means no
            // new hook is registered if the width is still not positive.
            model.PostArrangeAction = null;
            this.RunOnUIThread((() => { CreateChildren(false); }));
        }

        public void AddCell(IListViewSectionModel model, int index, float width)
        {
            var modelElement = model.GetElement(index, true);
            if (this.AssertValidContext())
            {
                var content = ContentLayout;
                // The height is unbounded so the cell sizes itself to its natural height at the
                // given width.
                var maxHeight = float.MaxValue;
                var availableSize = new SizeF(width, maxHeight);
                var containerLayout = new AndroidElementContainerLayout(Context);
                var contentView = containerLayout.CreateContentView(modelElement, availableSize);
                // Each cell fills the list's width and wraps its content's height.
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                content.AddView(containerLayout, layoutParams);
                CellContainers.Add(containerLayout);
                var nativeElement = contentView as INativeElement;
                var children = NativeElementChildren;
                children.Add(nativeElement);
                var separator = new View(Context);
                separator.SetBackgroundColor(Color.Gray);
                // Every cell, including the last, gets a full-width separator 2 pixels tall.
                var separatorParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 2);
                content.AddView(separator, separatorParams);
                Separators.Add(separator);
            }
        }

        public LinearLayout ContentLayout { get; set; }

        public bool CreateChildren(bool canDelay)
        {
            var itemContext = Context;
            ListViewSectionModel model = Model;
            // The arranged width from the model is needed to measure the cells; a width of 0 or
            // less means the model is not arranged yet.
            var width = model.Arranged.Width;
            bool widthIsValid = width > 0;
            if (widthIsValid)
            {
                int count = model.Count;
                // This layout becomes the scroll view's single child and stacks the cells and
                // separators vertically.
                var content = new LinearLayout(itemContext);
                content.SetBackgroundColor(Color.Transparent);
                content.Orientation = Orientation.Vertical;
                var cParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.WrapContent);
                AddView(content, cParams);
                ContentLayout = content;
                // Registers now that ContentLayout exists, so the suggested scroll can run after
                // the first layout of the new rows.
                ObserveLayout();

                for (int i = 0; i < count; i++)
                {
                    AddCell(model, i, width);
                }
                
                return true;
            }
            // When the width is unknown and delaying is allowed, the model later calls
            // ModelWasArranged. This branch returns false either way.
            if (canDelay)
            {
                model.PostArrangeAction = (() =>
                {
                    ModelWasArranged();
                });
            }
            return false;
        }

        public string ToShortString()
        {
            return this.ToAndroidShortString();
        }

        #region ITreeDescription

        public IEnumerable<object> GetTreeDescriptionChildren()
        {
            return CellContainers;
        }

        public bool RequiresMainThreadForTreeDescription()
        {
            return false;
        }

        #endregion

        public AndroidElementContainerLayout GetElementContainerAt(int row)
        {
            var children = NativeElementChildren;
            // Rows out of range return null. For example, row 3 with 3 cells returns null.
            if (row < 0 || row >= children.Count)
            {
                return null;
            }
            var native = children[row];
            var andView = native as View;
            // The native element's parent is the container that wraps it, so the container is
            // reached through that view.
            var parent = andView.Parent;
            var elemContainer = parent as AndroidElementContainerLayout;
            return elemContainer;
        }

        #region MODEL / VIEW implementations =========================================

        protected override void OnDetachedFromWindow()
        {
            this.AndroidDisconnectModel();
            base.OnDetachedFromWindow();
        }

        public ListViewSectionModel Model { get; set; }

        public IElement GetModel()
        {
            IElement model = Model;
            return model;
        }

        public void ClearModel()
        {
            Model = null;
        }
        #endregion

        #region INativeElementParent

        public IEnumerable<INativeElement> GetNativeElementChildren()
        {
            var children = NativeElementChildren;
            return children;
        }

        #endregion

        #region Layout Related =================================== 
        public RectangleF GetArranged()
        {
            return AndroidViewAdditions.GetAndroidArranged(this);
        }

        #endregion

        public void UpdateLayoutFromModel()
        {
            this.UpdateLayoutParamsFromModel();
        }

        public void UpdateFromModel()
        {
            UpdateLayoutFromModel();
            UpdateVisibilityFromModel();

            ScrollFromModel();
        }

        public void UpdateVisibilityFromModel()
        {
            this.SetVisibilityFromModel();
        }

        public void RemoveTopNRows(int n)
        {
            var cellContainers = CellContainers;
            var cr = cellContainers.Count;
            // Clamps n to the number of rows: asking for 5 rows with 3 cells removes 3.
            if (cr < n)
            {
                n = cr;
            }
            var contentLayout = ContentLayout;
            // With no ContentLayout, nothing is removed, not even from the two lists.
            if (contentLayout != null)
            {
                for (int i = 0; i < n; i++)
                {
                    var removeView = cellContainers[i];
                    removeView.RemoveFromHierarchy();
                }
                var separators = Separators;
                // Clamped on its own because Separators may hold fewer entries than n.
                var separatorsRemove = Math.Min(separators.Count, n);
                for (int i = 0; i < separatorsRemove; i++)
                {
                    var removeView = separators[i];
                    removeView.RemoveFromHierarchy();
                }
                // The lists are trimmed after the views are detached, so index 0 is again the new
                // top row.
                cellContainers.RemoveRange(0, n);
                separators.RemoveRange(0, separatorsRemove);
            }
        }

        #region IInvalidate ============================================================
        void IInvalidate.Invalidate(InvalidationType type)
        {
            // The invalidation is posted to the main thread rather than run inline.
            this.PostMainThreadInvalidate(type);
        }
        #endregion

        /// <summary>
        /// Scrolls to the given scroll model
        /// </summary>
        /// <param name="scrollModel"></param>
        public void ScrollToScrollModelImplementation(ListViewScrollModel scrollModel)
        {
            var scrollPosition = scrollModel.ScrollPosition;
            var animated = scrollModel.Animate;
            
            // The position object converts itself into a pixel offset for this view.
            int offsetY = YOffsetForScrollPosition(scrollPosition);
            if (animated)
            {
                // Only vertical scrolling is done; x stays 0.
                SmoothScrollTo(0, offsetY);
            }
            else
            {
                ScrollTo(0, offsetY);
            }
            
        }


        public int YOffsetForScrollPosition(IListViewScrollPosition position)
        {
            int offsetFromRowTop = position.GetYOffsetForListView(this);
            return offsetFromRowTop;
        }

        /// <summary>
        /// Scroll to the position given by the model passed in.
        /// Animate flag is given by model
        /// </summary>
        /// <param name="scrollModel"></param>
        public void ScrollToScrollModel(ListViewScrollModel scrollModel)
        {
            if (scrollModel != null)
            {
                var scrollPosition = scrollModel.ScrollPosition;
                // A position that is not ready is skipped silently, and nothing here retries it.
                var ready = scrollPosition.ReadyToScroll();
                if (ready)
                {
                    bool animated = scrollModel.Animate;
                    if (animated)
                    {
                        // An animated scroll is posted to the view's queue and starts after
                        // pending work. A non-animated scroll is applied at once.
                        Post(() => { ScrollToScrollModelImplementation(scrollModel); });
                    }
                    else
                    {
                        ScrollToScrollModelImplementation(scrollModel);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the content layout itself, not only the cells, and clears CellContainers and
        /// Separators.
        /// </summary>
        public void RemoveAllRows()
        {
            // RemoveAllViews also detaches the content layout, but the ContentLayout property
            // keeps its reference until CreateChildren assigns a new one.
            RemoveAllViews();
            CellContainers.Clear();
            Separators.Clear();
        }

        /// <summary>
        /// Does nothing for this view, although ScrollFromModel still calls it.
        /// </summary>
        public void SetFrontEndSelectionFromScrollModel(ListViewScrollModel scrollModel)
        {
            
        }

        /// <summary>
        /// Scrolls to the suggested scroll of the model if applicable
        /// </summary>
        public void ScrollFromModel()
        {
            var width = Width;
            var height = Height;
            var content = ContentLayout;
            var contentWidth = content?.Width ?? 0;
            var contentHeight = content?.Height ?? 0;

            // All four sizes must be positive, which means layout has run. Before that, nothing
            // happens and OnGlobalLayout or a later model request has to call this again.
            if (width > 0 && height > 0 && contentWidth > 0 && contentHeight > 0)
            {
                var model = Model;
                var scrollModel = model.GetSuggestedScroll(true);
                ScrollToScrollModel(scrollModel);
                SetFrontEndSelectionFromScrollModel(scrollModel);
            }
        }

        public void ModelRequestsScroll()
        {
            ScrollFromModel();
        }

    }
}
