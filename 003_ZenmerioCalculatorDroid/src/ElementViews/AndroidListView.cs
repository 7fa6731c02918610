/*
 * Shows a list section model in an Android ListView whose rows come from an AndroidListAdapter.
 * When the model accepts item clicks, a tapped row's position goes to the model's SelectItem.
 * Scroll state is read back as the first visible adapter position plus how far that row is hidden.
 * The model's suggested scroll is applied after the first global layout, on model requests and on
 * updates. If it is not ready, one zero-delay retry is posted. Selection driven from the model
 * makes programmatic item clicks and uses a counter so those clicks are not sent back to the
 * model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Splat;
using Color = Android.Graphics.Color;

namespace Zenmerio.Calculator.Droid.ElementViews
{
    public class AndroidListView : ListView, IAndroidListElement, IRecycleView, AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// Sentinel row indices from GetRowIndexForModel. RowNoneIndex leaves the selection
        /// unchanged, and RowEmptySpaceIndex clears it.
        /// </summary>
        private const int RowNoneIndex = -2;
        private const int RowEmptySpaceIndex = -1;

        public AndroidListView(Context context, ListViewSectionModel element) : base(context)
        {
            // Registered before anything else; OnGlobalLayout removes it after the first layout
            // pass.
            ObserveLayout();
            ListViewSectionModel = element;
            var adapter = new AndroidListAdapter(context, element);
            Adapter = adapter;
            var clicksArg = element.AcceptsItemClicks;
            if (clicksArg)
            {
                // ItemsCanFocus lets focusable views inside rows take focus. Single choice mode
                // keeps at most one row checked.
                ItemsCanFocus = true;
                OnItemClickListener = this;
                ChoiceMode = ChoiceMode.Single;
            }
            this.UpdateBackgroundColorFromModel();
            UpdateSeparatorColorFromModel();
        }

        #region INativeListElement
        public int GetTopVisibleRow()
        {
            // The adapter position of the first row on screen, even if that row is only partly
            // visible.
            var topPos = FirstVisiblePosition;
            return topPos;
        }

        public IListViewScrollPosition GetNativeListOffset()
        {
            IListViewScrollPosition result;
            // With no child views, because the list is empty or not laid out yet, the offset is
            // reported as 0.
            if (ChildCount == 0)
            {
                result = ListViewScrollPositions.FromOffset(0);
            }
            else
            {
                var firstVisiblePosition = FirstVisiblePosition;
                var topChild = GetChildAt(0);
                var offset = topChild.Top;
                // The first child's Top is zero or negative once part of it is scrolled off, so
                // negating it gives the hidden pixels of that row. Example: Top -30 at position 4
                // gives row 4 with offset 30.
                var rowOffset = -offset;
                result = ListViewScrollPositions.FromRowOffset(firstVisiblePosition, rowOffset);
            }
            return result;
        }
        #endregion


        #region INativeElement

        public void NativeReload()
        {
            var a = Adapter;
            var baseAdapter = a as BaseAdapter;
            // NotifyDataSetChanged makes the list query the adapter again and rebind its rows.
            baseAdapter.NotifyDataSetChanged();
        }

        #endregion
        

        

        public void GetScrollPosition()
        {
            int topPos = FirstVisiblePosition;
        }

        protected override void OnDetachedFromWindow()
        {
            this.AndroidDisconnectModel();
            base.OnDetachedFromWindow();
        }

        #region INativeListElement

        /// <inheritdoc />
        public IEnumerable<INativeElement> GetNativeElementChildren()
        {
            // Reports no native children; the rows are views created by the adapter.
            return new List<INativeElement>();
        }

        #endregion
        public ListViewSectionModel ListViewSectionModel { get; set; }

        public ListViewSectionModel GetListViewSectionModel()
        {
            return ListViewSectionModel;
        }

        public float GetRowLeading()
        {
            return 1;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // Clicks that happen while ClickIgnoreCount is non-zero come from
            // SetFrontEndSelectionFromScrollModel and are not passed back to the model.
            if (ClickIgnoreCount == 0)
            {
                var model = ListViewSectionModel;
                model.SelectItem(position);
            }
        }

        public Common.RecyclingResult CanRecycle()
        {
            return Recycle();
        }

        public Common.RecyclingResult Recycle()
        {
            // Always answers DoNotRecycle, so CanRecycle does too.
            return Common.RecyclingResult.DoNotRecycle;
        }

        private int ClickIgnoreCount { get; set; }

        public override void OnGlobalLayout()
        {
            // Scrolls without changing the selection on first layout, and unregisters so this
            // happens only once.
            ScrollFromModel(false);
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            base.OnGlobalLayout();
        }

        public void ObserveLayout()
        {
            ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public static AndroidListView GetOrCreate(ViewGroup parent, ListViewSectionModel model)
        {
            var listView = new AndroidListView(parent.Context, model);
            parent.AddView(listView);
            return listView;
        }

        #region Layout Related =================================== 
        public RectangleF GetArranged()
        {
            return AndroidViewAdditions.GetAndroidArranged(this);
        }

        #endregion

        #region MODEL / VIEW implementations =========================================

        public IElement GetModel()
        {
            return ListViewSectionModel;
        }

        public void ClearModel()
        {
            ListViewSectionModel = null;
        }
        #endregion

        public void UpdateVisibilityFromModel()
        {
            this.SetVisibilityFromModel();
        }

        #region IInvalidate ============================================================
        void IInvalidate.Invalidate(InvalidationType type)
        {
            this.PostMainThreadInvalidate(type);
        }
        #endregion

        public string ToShortString()
        {
            return this.ToAndroidShortString();
        }

        #region ITreeDescription

        public IEnumerable<object> GetTreeDescriptionChildren()
        {
            return this.GetAndroidChildren();
        }

        public bool RequiresMainThreadForTreeDescription()
        {
            return false;
        }

        #endregion

        private void UpdateSeparatorColorFromModel()
        {
            var model = ListViewSectionModel;
            var separatorModel = model.GetSeparatorModel();
            if (separatorModel != null)
            {
                var color = separatorModel.Color;
                var nativeColor = color.ToNative();
                var colorDrawable = new ColorDrawable(nativeColor);
                Divider = colorDrawable;
                var height = separatorModel.Height;
                DividerHeight = height.RoundToInt();
            }
        }

        public void ScrollToScrollModelImplementation(ListViewScrollModel scrollModel)
        {
            var scrollPosition = scrollModel.ScrollPosition;
            var sectionModel = GetListViewSectionModel();
            // Passed negated because SmoothScrollToPositionFromTop takes the row top's distance
            // from the list top. A row scrolled 30 pixels past the top is placed at -30. The
            // animated scroll takes 200 ms.
            int offsetY = scrollPosition.GetYOffsetFromRowTop(this);
            var rowIndex = scrollPosition.GetRowIndexForModel(sectionModel);
            var animated = scrollModel.Animate;
            if (animated)
            {
                SmoothScrollToPositionFromTop(rowIndex, -offsetY, 200);
            }
            else
            {
                var count = ListViewSectionModel.Count;
                // A non-animated scroll only happens when the row index is below the model's
                // count. A duration of 0 makes it a jump, and the checked choices are then
                // cleared.
                if (rowIndex < count)
                {
                    var finalOffset = scrollPosition.GetYOffsetFromRowTop(this);
                    SmoothScrollToPositionFromTop(rowIndex, -finalOffset, 0);
                    this.ClearChoices();
                }
            }
            // Clears the suggestion on the model after every attempt, including when the jump
            // branch did not move the list.
            sectionModel.SuggestedScroll = null;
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
                var height = Height;
                // A height of 0 means the list is not laid out yet, so the scroll is skipped.
                // Unlike the scroll-view list, readiness here is asked of the scroll model itself.
                if (height > 0)
                {
                    var scrollPosition = scrollModel.ScrollPosition;
                    if (scrollPosition != null)
                    {
                        var ready = scrollModel.ReadyToScroll();
                        if (ready)
                        {
                            ScrollToScrollModelImplementation(scrollModel);
                        }
                    }
                }
            }
        }

        private void _LocalScrollToScrollModel(ListViewScrollModel scroll, bool andSelect)
        {
            ScrollToScrollModel(scroll);
            if (andSelect)
            {
                SetFrontEndSelectionFromScrollModel(scroll);
            }
        }

        public void ScrollFromModel(bool andSelect)
        {
            var model = ListViewSectionModel;

            if (model != null)
            {
                var scroll = model.GetSuggestedScroll(false);
                if (scroll != null)
                {
                    var ready = scroll.ReadyToScroll();
                    if (ready)
                    {
                        _LocalScrollToScrollModel(scroll, andSelect);
                    }
                    else
                    {
                        var antiCapture = scroll;
                        // A zero-delay post defers the retry until later in the message loop. The
                        // retry goes through ScrollToScrollModel's own checks, so it is dropped if
                        // the scroll is still not ready.
                        PostDelayed(() =>
                        {
                            _LocalScrollToScrollModel(antiCapture, andSelect);
                        }, 0);
                    }
                }
            }
        }

        public void ModelRequestsScroll()
        {
            ScrollFromModel(true);
        }

        /// <summary>
        /// Bit field for what pending invalidations we have
        /// </summary>
        public InvalidationType PendingInvalidations { get; set; }

        public void UpdateLayoutFromModel()
        {
            this.UpdateLayoutParamsFromModel();
        }

        public void SetFrontEndSelectionFromScrollModel(ListViewScrollModel scrollModel)
        {
            var thisModel = GetListViewSectionModel();
            if (thisModel != null && scrollModel != null)
            {
                var scrollPosition = scrollModel.ScrollPosition;
                if (scrollPosition != null)
                {
                    var rowIndex = scrollPosition.GetRowIndexForModel(thisModel);
                    switch (rowIndex)
                    {
                        case RowNoneIndex:
                            break;
                        case RowEmptySpaceIndex:
                            this.ClearSelection();
                            break;
                        default:
                            int selected = SelectedItemPosition;
                            if (rowIndex != selected)
                            {
                                // The counter is non-zero during PerformItemClick, so OnItemClick
                                // skips model.SelectItem. A count rather than a flag stays correct
                                // if these calls nest.
                                ClickIgnoreCount++;
                                this.PerformItemClick(rowIndex);
                                ClickIgnoreCount--;
                                // After the click, schedules a redraw of the child view at that
                                // index if it is an element container.
                                var rowView = GetChildAt(rowIndex);
                                var containerLayout = rowView as AndroidElementContainerLayout;
                                if (containerLayout != null)
                                {
                                    containerLayout.PostInvalidate();
                                }
                            }
                            break;
                    }
                }
            }
        }

        public void DidUpdate()
        {
            // After an update, the suggested scroll is applied again and also allowed to change
            // the selection.
            ScrollFromModel(true);
        }
    }
}
