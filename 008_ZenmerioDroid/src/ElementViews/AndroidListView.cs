/*
 * Shows a ListViewModel as an Android ListView and keeps its scroll and selection in step with the
 * model. The constructor wires an AndroidListAdapter and registers a one-shot global-layout
 * listener; when the model accepts clicks, it also routes item clicks to SelectItem.
 * OnGlobalLayout, DidUpdate and ModelRequestsScroll all go through ScrollFromModel, then
 * ScrollToScrollModel, then the implementation that moves the native list and clears
 * SuggestedScroll. Programmatic selection raises ClickIgnoreCount around PerformItemClick, so the
 * echoed click does not call back into the model.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Splat;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid.ElementViews
{
    public class AndroidListView : ListView, IInvalidate, ITreeDescription, IAndroidListElement, IRecycleView, AdapterView.IOnItemClickListener, ViewTreeObserver.IOnGlobalLayoutListener
    {
        public int GetTopVisibleRow()
        {
            var result = FirstVisiblePosition;
            return result;
        }


        /// <summary>
        /// Returns NaN for every row, so no per-row offset is computed here.
        /// </summary>
        public float GetYOffsetToRowTop(int rowIndex)
        {
            return float.NaN;
        }


        /// <summary>
        /// With no children the result is offset 0. Otherwise it is the first visible row plus how
        /// far that row's top sits above the list: a first child at Top -30 gives row offset 30.
        /// </summary>
        public IListViewScrollPosition GetNativeListOffset()
        {
            IListViewScrollPosition position;
            if (ChildCount == 0) position = ListViewScrollPositions.FromOffset(0f);
            else
            {
                int row = FirstVisiblePosition;
                var firstView = GetChildAt(0);
                int offset = -firstView.Top;
                position = ListViewScrollPositions.FromRowOffset(row, offset);
            }

            return position;
        }


        private ListViewModel _model
        {
            get;
            set;
        }


        public ListViewModel ListViewModel { get => _model; set => _model = value; }


        /// <summary>
        /// The forceFromScratch flag is not read here. Reloading only tells the adapter set by the
        /// constructor that its data changed.
        /// </summary>
        public void NativeReload(bool forceFromScratch)
        {
            var adapter = Adapter;
            var baseAdapter = adapter as BaseAdapter;
            baseAdapter.NotifyDataSetChanged();
        }


        public void GetScrollPosition()
        {
            var position = FirstVisiblePosition;
        }


        protected override void OnDetachedFromWindow()
        {
            // Disconnects from the model before the base detach runs.
            this.DisconnectModel();
            base.OnDetachedFromWindow();
        }


        /// <summary>
        /// Reports no native element children.
        /// </summary>
        public IEnumerable<INativeElement> GetNativeElementChildren()
        {
            var result = new List<INativeElement>();
            return result;
        }


        public IListViewModel GetListViewModel()
        {
            return ListViewModel;
        }


        public float GetRowLeading()
        {
            return 1f;
        }


        /// <summary>
        /// Clicks reach the model only while ClickIgnoreCount is zero, so a selection taken from
        /// the model is not sent back to SelectItem.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (ClickIgnoreCount == 0)
            {
                var model = ListViewModel;
                model.SelectItem(position);
            }
        }


        public RecyclingResult CanRecycle()
        {
            var result = Recycle();
            return result;
        }


        /// <summary>
        /// Always reports Recycled, and CanRecycle returns the same value.
        /// </summary>
        public RecyclingResult Recycle()
        {
            return RecyclingResult.Recycled;
        }

        private int ClickIgnoreCount { get; set; } = 0;


        /// <summary>
        /// Runs once after the first layout: applies the model's scroll, then unregisters so later
        /// layouts do not scroll again. Only a picker column's scroll (to its selected row) selects.
        /// </summary>
        public override void OnGlobalLayout()
        {
            ScrollFromModel(andSelect: ListViewModel is Common.Graphics.Picker.IPickerColumnElement);
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            base.OnGlobalLayout();
        }


        public void ObserveLayout()
        {
            ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }


        /// <summary>
        /// Registers for layout before anything else, so the first layout applies the model's
        /// suggested scroll. Click handling and single-choice mode are set up only when the model
        /// accepts item clicks.
        /// </summary>
        public AndroidListView(Android.Content.Context context, ListViewModel element) : base(context)
        {
            ObserveLayout();
            _model = element;
            var adapter = new AndroidListAdapter(context, element);
            base.Adapter = adapter;
            if (element.AcceptsItemClicks)
            {
                ItemsCanFocus = true;
                OnItemClickListener = this;
                base.ChoiceMode = ChoiceMode.Single;
            }

            this.UpdateBackgroundColorFromModel();
            this.UpdateSeparatorColorFromModel();
        }

        /// <summary>
        /// Creates a new view on every call and adds it to the parent; nothing is reused.
        /// </summary>
        public static AndroidListView GetOrCreate(ViewGroup parent, ListViewModel model)
        {
            var control = new AndroidListView(parent.Context, model);
            parent.AddView(control);
            return control;
        }


        public System.Drawing.RectangleF GetArranged()
        {
            System.Drawing.RectangleF result = this.GetAndroidArranged();
            return result;
        }


        public IElement GetModel()
        {
            return _model;
        }


        public void ClearModel()
        {
            _model = null;
        }


        public void UpdateVisibilityFromModel()
        {
            this.SetVisibilityFromModel();
        }


        /// <summary>
        /// Posts the invalidation to the main thread instead of doing it inline.
        /// </summary>
        void IInvalidate.Invalidate(InvalidationType type)
        {
            this.PostMainThreadInvalidate(type);
        }

        public string ToShortString()
        {
            var result = this.ToAndroidShortString();
            return result;
        }


        public IEnumerable<object> GetTreeDescriptionChildren()
        {
            return this.GetAndroidChildren();
        }

        public bool RequiresMainThreadForTreeDescription()
        {
            return false;
        }


        /// <summary>
        /// Without a separator model the default divider stays. Otherwise the divider becomes a
        /// solid drawable in the model's color, with its height rounded to whole pixels.
        /// </summary>
        private void UpdateSeparatorColorFromModel()
        {
            var model = ListViewModel;
            var separatorModel = model.GetSeparatorModel();
            if (separatorModel != null)
            {
                var desiredColor = separatorModel.Color;
                var desiredAndroidColor = desiredColor.ToNative();
                var drawable = new Android.Graphics.Drawables.ColorDrawable(desiredAndroidColor);
                Divider = drawable;
                float desiredFloatHeight = separatorModel.Height;
                DividerHeight = desiredFloatHeight.RoundToInt();
            }
        }


        /// <summary>
        /// Places the row top offset pixels above the list top: offset 40 leaves the row's first 40
        /// pixels scrolled out of view. Animated scrolls take 200 ms. Unanimated ones run with zero
        /// duration only when the row is within the model's count, and then clear choices.
        /// SuggestedScroll is cleared on every path, including a skipped out-of-range scroll.
        /// </summary>
        public void ScrollToScrollModelImplementation(ListViewScrollModel scrollModel)
        {
            var position = scrollModel.ScrollPosition;
            var model = GetListViewModel();
            int offset = position.GetYOffsetFromRowTop(this);
            int row = position.GetRowIndexForModel(model);
            bool animate = scrollModel.Animate;
            if (animate)
            {
                SmoothScrollToPositionFromTop(
                    row,
                    -offset,
                    200
                );
            }
            else if (row < ListViewModel.Count)
            {
                int offset2 = position.GetYOffsetFromRowTop(this);
                SmoothScrollToPositionFromTop(row, -offset2, 0);
                ClearChoices();
            }

            model.SuggestedScroll = null;
        }


        /// <summary>
        /// Does nothing until the view has a positive height, the scroll has a position and
        /// ReadyToScroll is true. When skipped, the model keeps its SuggestedScroll.
        /// </summary>
        public void ScrollToScrollModel(ListViewScrollModel scrollModel)
        {
            if (scrollModel != null)
            {
                float height = this.Height;
                if (height > 0)
                {
                    var position = scrollModel.ScrollPosition;
                    if (position != null)
                    {
                        bool readyToScroll = scrollModel.ReadyToScroll();
                        if (readyToScroll)
                        {
                            ScrollToScrollModelImplementation(scrollModel);
                        }
                    }
                }
            }
        }


        private void _LocalScrollToScrollModel(ListViewScrollModel scroll, bool andSelect)
        {
            this.ScrollToScrollModel(scroll);
            if (andSelect) SetFrontEndSelectionFromScrollModel(scroll);
        }


        /// <summary>
        /// A scroll that is not ready is posted to run after the current message, where
        /// ScrollToScrollModel checks ReadyToScroll again. If it is still not ready then, no scroll
        /// happens, but the selection step still runs when andSelect is set.
        /// </summary>
        public void ScrollFromModel(bool andSelect)
        {
            var model = ListViewModel;
            if (model != null)
            {
                var scroll = model.GetSuggestedScroll(false);
                if (scroll != null)
                {
                    bool ready = scroll.ReadyToScroll();
                    if (ready)
                    {
                        _LocalScrollToScrollModel(scroll, andSelect);
                    }
                    else
                    {
                        PostDelayed(_LocalScroll, 0);
                    }

                    void _LocalScroll()
                    {
                        _LocalScrollToScrollModel(scroll, andSelect);
                    }
                }
            }
        }


        /// <summary>
        /// Model-requested scrolls also select the target row, as DidUpdate does.
        /// </summary>
        public void ModelRequestsScroll()
        {
            this.ScrollFromModel(andSelect: true);
        }


        public ThicknessF GetScrollerPadding(bool includingInvisibleScrollers)
        {
            return ThicknessF.Zero;
        }


        public InvalidationType PendingInvalidations { get; set; }


        public void UpdateLayoutFromModel()
        {
            this.UpdateLayoutParamsFromModel();
        }


        /// <summary>
        /// Row -2 leaves the selection alone and -1 clears it. Any other row is selected by a
        /// simulated item click, but only if it differs from the current selection.
        /// </summary>
        public void SetFrontEndSelectionFromScrollModel(Common.Graphics.ListView.ListViewScrollModel scrollModel)
        {
            var model = GetListViewModel();
            if (model != null && scrollModel != null)
            {
                var scrollPosition = scrollModel.ScrollPosition;
                if (scrollPosition != null)
                {
                    var row = scrollPosition.GetRowIndexForModel(model);
                    if (row != -2)
                    {
                        if (row == -1)
                        {
                            this.ClearSelection();
                        }
                        else
                        {
                            var selected = SelectedItemPosition;
                            if (row != selected)
                            {
                                ClickIgnoreCount++;
                                this.PerformItemClick(row);
                                ClickIgnoreCount--;
                                // Uses the row number as a child index, and redraws the child only
                                // when it is an AndroidElementContainerLayout.
                                var selectedView = GetChildAt(row);
                                var selectedViewAsElement = selectedView as AndroidElementContainerLayout;
                                if (selectedViewAsElement != null)
                                {
                                    selectedViewAsElement.PostInvalidate();
                                }
                            }
                        }
                    }
                }
            }
        }


        public void DidUpdate()
        {
            this.ScrollFromModel(andSelect: true);
        }


        /// <summary>
        /// Every row gets the same leading of 1.
        /// </summary>
        public float GetRowLeading(int rowIndex)
        {
            var result = GetRowLeading();
            return result;
        }


        /// <summary>
        /// Counts only rows currently attached as children, each adding its measured height plus
        /// one divider. Three 50 px rows with a 2 px divider give 156.
        /// </summary>
        public System.Drawing.SizeF GetScrollContentSize()
        {
            int height = 0;
            for (int r = 0; r < ChildCount; r++)
            {
                var childView = GetChildAt(r);
                height += childView.MeasuredHeight;
                height += DividerHeight;
            }

            int width = Width;
            return new System.Drawing.SizeF(width, height);
        }
    }
}
