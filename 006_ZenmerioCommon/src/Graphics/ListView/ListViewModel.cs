/*
 * Implements a list element model that owns a managed list of items with pending updates and
 * forwards the IList operations to the current list. The constructors wrap the items in a
 * ManagedListWithUpdates. Its setter, and later DoArrange, install width-dependent prep and layout
 * actions on the current cells, so each row is pinned to the list width and laid out at that
 * width. ReLayout moves the native scroll offset with the element and records it in
 * SuggestedScroll, which the native side reads through GetSuggestedScroll. Selection, accessory
 * taps and deletes go to a handler held by a weak reference. The scroll position types turn a row
 * index, a screen proportion, a position within the row and an overall offset into a pixel y for
 * the native list.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Native;
using INativeList = Zenmerio.Common.Graphics.Native.INativeListElement;

namespace Zenmerio.Common.Graphics.ListView
{
// Implementation
    public class ListViewModel :
        BorderedElement,
        IListViewModel
    {
        /// <summary>
        /// Read only by GetElementType, where true chooses ElementType.ScrollList instead of List;
        /// the constructor sets it to false.
        /// </summary>
        public bool UseScrollElement { get; set; }

        public void ForceReloadNextUpdate()
        {
            CellsWithUpdates.ForceReloadNextUpdate();
        }

        /// <summary>
        /// When GetNativeListElement(false) returns null, no reload takes place.
        /// </summary>
        public void NativeReload(bool forceFromScratch)
        {
            var native = this.GetNativeListElement(false);
            native?.NativeReload(forceFromScratch);
        }

        LinearMeasure _MinimumRowHeight { get; set; }
        /// <summary>
        /// The setter acts only when the value changes. It then pushes the new value to MinHeight
        /// on the existing element of every current and pending item. Items that have no element
        /// yet are skipped. The constructor sets this before CellsWithUpdates, so the null check
        /// skips that loop during construction.
        /// </summary>
        public LinearMeasure MinimumRowHeight
        {
            get { return _MinimumRowHeight; }
            set
            {
                if (_MinimumRowHeight != value)
                {
                    _MinimumRowHeight = value;
                    var cellsWU = CellsWithUpdates;
                    if (cellsWU != null)
                    {
                        foreach (var item in cellsWU.GetCurrentAndPending())
                        {
                            if (item != null)
                            {
                                var existingElem = item.GetExistingElement();
                                if (existingElem != null)
                                    existingElem.MinHeight = value;
                            }
                        }
                    }
                }
            }
        }

        public bool AcceptsItemClicks { get; set; }

        /// <summary>
        /// This is a per-row hook. The base version ignores iRow and returns the shared
        /// MinimumRowHeight converted to float.
        /// </summary>
        public virtual float GetMinimumRowHeight(int iRow)
        {
            return (float)MinimumRowHeight;
        }

        /// <summary>
        /// Only the top visible row is captured: the screen proportion and the position within the
        /// row are both zero, and the resulting scroll model does not animate.
        /// </summary>
        public override void CacheNativeScrollOffset()
        {
            var native = this.GetNativeListElement(false);
            if (native != null)
            {
                float fraction = 0;
                float offset = 0;
                var position = new ListViewScrollPosition(native.GetTopVisibleRow(), fraction, offset);
                var model = new ListViewScrollModel(position, false);
                this.SuggestedScroll = model;
            }
        }

        /// <summary>
        /// ListContext is a weak reference, so this returns null when the handler has been
        /// collected or when the model was built with a null handler.
        /// </summary>
        public IListSelectionHandler TryGetSelectionHandler()
        {
            ListContext.TryGetTarget(out IListSelectionHandler listContext);
            return listContext;
        }

        /// <summary>
        /// The item is passed to the handler and the index is stored only when a handler exists.
        /// With no handler, the stored selection index keeps its previous value.
        /// </summary>
        public void SelectItem(int position) // sorta* operates *on model
        {
            var selectionHandler = TryGetSelectionHandler();
            if (selectionHandler != null)
            {
                var selectedItem = this[position];
                selectionHandler.SelectItem(selectedItem, position);
                _IndexOfSelectedItem = position;
            }
        }
        /// <summary>
        /// The tap reaches the handler only when it also implements IListScreenContext. With any
        /// other handler, or none, the result is false and the tap is not handled.
        /// </summary>
        public bool AccessoryButtonTapped(int position)
        {
            var item = this[position];
            // if clients aren't overriding this, use ListContext
            var listContext = this.ListContext.TryGetTarget(out IListSelectionHandler ls) ? ls : null;
            bool handled = false;
            if (listContext is IListScreenContext lsc)
                handled = lsc.AccessoryButtonTapped(item, position);
            return handled;
        }
        /// <summary>
        /// An item that is not in the list gets IndexOf -1 and is ignored.
        /// </summary>
        public void AccessoryButtonTapped(IListItem item)
        {
            var position = this.IndexOf(item);
            if (position != -1)
                AccessoryButtonTapped(position);
        }

        /// <summary>
        /// Accepts -1, which the constructor uses for no selection, or any non-negative value.
        /// Values below -1 are ignored. There is no check against Count and no handler call.
        /// </summary>
        public void SetIndexOfSelectedItemWithoutSideEffects(int index)
        {
            if (index >= -1)
                _IndexOfSelectedItem = index;
        }
        private int _IndexOfSelectedItem { get; set; }
        public int GetIndexOfSelectedItem()
        {
            return _IndexOfSelectedItem;
        }

        /// <summary>
        /// Recycling is skipped only when the native element reports DontRecycleHierarchy. When the
        /// native element is not an IRecycleView, cr is null, which differs from that value, so
        /// every existing cell element is recycled. Items without an element are skipped.
        /// </summary>
        public void RecycleAll()
        {
            var cr = (this.GetNativeElement() as IRecycleView)?.CanRecycle();
            if (cr != RecyclingResult.DontRecycleHierarchy)
            {
                foreach (var c in this)
                {
                    var e = c.GetExistingElement();
                    if (e != null)
                        e.RecycleNativeTree();
                }
            }
        }

        /// <summary>
        /// OperateAll runs on the current list, whose IdempotentAct is the LayoutCell action
        /// installed by the CellsWithUpdates setter and by DoArrange.
        /// </summary>
        public void RecalculateCellLayouts()
        {
            Cells.OperateAll();
        }

        /// <summary>
        /// Null items are filtered out lazily. When recycleMe is null, a new model is built.
        /// Otherwise the existing model takes the items through UpdateAll, its selection is reset
        /// to -1 without notifying any handler, and it is reparented only when parent is non-null.
        /// On the recycle path the listContext argument is unused, so the recycled model keeps its
        /// existing handler.
        /// </summary>
        internal static IListViewModel CreateOrUpdate(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler listContext, IListViewModel recycleMe)
        {
            items = items.Where((item) => { return item != null; });
            IListViewModel lvm;
            if (recycleMe == null)
            {
                lvm = new ListViewModel(parent, items, listContext);
            }
            else
            {
                lvm = recycleMe;
                var lvUpdates = lvm.GetCellsWithUpdates();
                lvUpdates.UpdateAll(items);
                lvm.SetIndexOfSelectedItemWithoutSideEffects(-1);
                if (parent != null)
                    lvm.SetParentReference(parent);
            }
            return lvm;
        }
        /// <summary>
        /// Each element is wrapped with ListItems.Concrete and then follows the same
        /// create-or-recycle path as plain items.
        /// </summary>
        public static IListViewModel CreateOrUpdate(
            IElement parent,
            IEnumerable<IElement> elements,
            IListSelectionHandler listContext,
            IListViewModel recycleMe
        )
        {
            var items = elements.Select((e) => { return ListItems.Concrete(e); });
            return CreateOrUpdate(parent, items, listContext, recycleMe);
        }

        public ListViewModel(
            IElement parent,
            IEnumerable<IElement> elements,
            IListSelectionHandler listContext
            ) 
            :
            this(
                parent,
                elements.Select((e) =>
                    {
                        return ListItems.Concrete(e);
                    }),
                listContext
            )
        {
        }

        /// <summary>
        /// The items are wrapped in the default managed list with updates before the main
        /// constructor runs.
        /// </summary>
        public ListViewModel(
            IElement parent,
            IEnumerable<IListItem> data,
            IListSelectionHandler listContext
            ) :
                this(
                    parent,
                    ManagedLists.DefaultManagedListWithUpdates(data),
                    listContext
                )
        {
        }

        /// <summary>
        /// Starts at LinearMeasure.MaxValue and becomes the height of the layout rectangle in
        /// LayoutCell, through GetMaxCellHeight.
        /// </summary>
        LinearMeasure _MaxCellHeight { get; set; } = LinearMeasure.MaxValue;
        /// <summary>
        /// The CellsWithUpdates setter reads the arranged width at this point. If that width is not
        /// usable, the installed prep and layout actions are no-ops until DoArrange replaces them.
        /// </summary>
        public ListViewModel(
            IElement parent,
            ManagedListWithUpdates<IListItem> data,
            IListSelectionHandler listContext
            ) : base(parent)
        {
            MinimumRowHeight = LinearMeasure.Empty;
            AcceptsItemClicks = true;
            // A weak reference, so the model does not keep its handler alive.
            ListContext = new WeakReference<IListSelectionHandler>(listContext);
            UseScrollElement = false;
            this.CellsWithUpdates = data;
            _IndexOfSelectedItem = -1;
        }

        public ListViewSeparatorModel SeparatorModel { get; set; }

        public ListViewSeparatorModel GetSeparatorModel()
        {
            return SeparatorModel;
        }

        public WeakReference<IListSelectionHandler> ListContext { get; private set; }

        public override ElementType GetElementType()
        {
            if (UseScrollElement)
                return ElementType.ScrollList;
            return ElementType.List;
        }

        ListViewScrollModel _SuggestedScroll { get; set; }
        public ListViewScrollModel SuggestedScroll
        {
            // The getter is private; other code reads the value through GetSuggestedScroll.
            private get { return _SuggestedScroll; }
            set
            {
                if (this._SuggestedScroll != value)
                {
                    this._SuggestedScroll = value;
                }
            }
        }
        /// <summary>
        /// Passing true makes the read one-shot: the stored scroll is returned and then cleared to
        /// null.
        /// </summary>
        public ListViewScrollModel GetSuggestedScroll(bool clearAfterGetting)
        {
            var result = SuggestedScroll;
            if (clearAfterGetting)
                SuggestedScroll = null;
            return result;
        }

        ManagedListWithUpdates<IListItem> _CellsWithUpdates { get; set; }
        public ManagedListWithUpdates<IListItem> CellsWithUpdates
        {
            get { return _CellsWithUpdates; }
            // value.Current must be non-null. The prep and layout actions are built for the
            // current arranged width and installed before the list is stored.
            private set
            {
                var cells = value.Current;
                var width = (float)this.InternalArrangedWidth();
                cells.IdempotentPrep = PrepCell(width);
                cells.IdempotentAct = LayoutCell(width);
                this._CellsWithUpdates = value;
            }
        }
        public ManagedListWithUpdates<IListItem> GetCellsWithUpdates()
        {
            return CellsWithUpdates;
        }
        public ManagedList<IListItem> Cells
        {
            get { return CellsWithUpdates.Current; }
        }
        /// <summary>
        /// The getter returns null when Cells is null; the setter writes straight into Cells.
        /// </summary>
        public IListItem this[int cellIndex]
        {
            get
            {
                var cells = Cells;
                IListItem result = null;
                if (cells != null)
                    result = cells[cellIndex];
                return result;
            }
            set
            {
                Cells[cellIndex] = value;
            }
        }
        public int Rows
        {
            get { return this.Cells.Count; }
        }

        public void SetMaxCellHeight(LinearMeasure value)
        {
            _MaxCellHeight = value;
        }
        protected virtual LinearMeasure GetMaxCellHeight()
        {
            return _MaxCellHeight;
        }
        /// <summary>
        /// Builds the per-cell layout action. The action is built only when the width is over half
        /// a screen centimetre and below float.MaxValue; otherwise it is a typed no-op. For
        /// example, an unarranged width of 0 gives the no-op. needHeights is read once, when the
        /// action is built. When the platform needs heights before it creates rows, or when the
        /// element can lay out its tree, each cell is laid out in a rectangle of (0, 0, width, max
        /// cell height).
        /// </summary>
        Action<IListItem, int> LayoutCell(float myWidth)
        {
            var needHeights = WJOperatingSystem.Current.NeedsListViewItemHeightsBeforeRowCreation();
            Action<IListItem, int> result;
            if (myWidth > ScreenAdditions.ScreenCM(Screen.MainScreen, .5f) && myWidth < float.MaxValue)
            {
                var maxCellHeight = (float)this.GetMaxCellHeight();
                result =
                    (IListItem cell, int index) =>
                    {
                        var subElement = this.GetElement(index);
                        var canLayout = subElement.CanLayoutTree();
                        if (needHeights || canLayout)
                        {
                            var extras = Screen.MainScreen.Extras;
                            var rect = new RectangleF(0, 0, myWidth, maxCellHeight);
                            subElement.Layout(rect);
                        }
                    };
                    ;
            }
            else
            {
                result = ActionFactory.TypedNoOp2<IListItem, int>;
            }
            return result;
        }
        /// <summary>
        /// Uses the same width window as LayoutCell. Inside it, each cell goes to
        /// ListViewModels.DefaultPrep, which pins the element's width; outside it, prep is a no-op.
        /// </summary>
        protected virtual Action<IListItem, int> PrepCell(float myWidth)
        {
            Action<IListItem, int> result;
            if (myWidth > ScreenAdditions.ScreenCM(Screen.MainScreen, .5f) && myWidth < float.MaxValue)
            {
                result =
                    (IListItem cell, int index) =>
                    {
                        ListViewModels.DefaultPrep(this, cell, index, myWidth);
                    };
            }
            else
                result = ActionFactory.TypedNoOp2<IListItem, int>;

            return result;
        }
        // End of stuff for handling cells.

        public Action PostArrangeAction { get; set; }


        #region IArrange members
        /// <summary>
        /// oldWidth is read before base.DoArrange changes Arranged. A change counts only when
        /// oldWidth &gt; 0, so the first arrange does not clear anything. For example, going from
        /// 320 to 480 clears the layout and resets all cells before the new actions are installed
        /// and PrepAll runs. Going from 0 to 320 only installs the new actions and preps.
        /// </summary>
        public override SizeF DoArrange(SizeF assigned)
        {
            var oldWidth = this.Arranged.Width;
            var result = base.DoArrange(assigned);
            var newWidth = assigned.Width;
            var widthChanged = oldWidth > 0 && newWidth != oldWidth;
            if (widthChanged)
                ClearLayout(); // Get rid of things like oldWidth
            var cells = Cells;
            if (widthChanged)
                cells.ResetAll(); // throw out old estimates.

            var prepCell = PrepCell(newWidth);
            cells.IdempotentPrep = prepCell;
            var layoutCell = LayoutCell(newWidth);
            cells.IdempotentAct = layoutCell;
            cells.PrepAll();
            return result;
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            // PostArrangeAction runs after the base arrange, so it sees the new arrangement.
            PostArrangeAction?.Invoke();
        }
        #endregion

        #region IReLayout members
        /// <summary>
        /// dy is the vertical move plus the external offset; for example, Y moving from 80 to 100
        /// with an external 5 gives 25. The native offset is shifted by dy only when it is ready to
        /// scroll and IsZero is false, or when all rows fit within the old height.
        /// </summary>
        public override void ReLayout(RectangleF newArranged,
            bool setDisplayMode, InvalidationType invalidate, PointF externalDXY = default(PointF))
        {
            var oldArranged = Arranged;
            var dy = newArranged.Y - oldArranged.Y + externalDXY.Y;
            var currentNativeOffset = this.GetNativeListOffset();
            var scrollable = currentNativeOffset.ReadyToScroll();
            if (scrollable)
            {
                var atBottom = !currentNativeOffset.IsZero(this);
                if (!atBottom)
                {
                    ///  Zero could mean bottomplus where tableview is more than an empty set.
                    /// So, in that case, check again
                    var native = this.GetNativeListElement(false);
                    if (native != null)
                    {
                        var totalHeight = this.CombinedHeightOfAllRows(native);
                        if (oldArranged.Height >= totalHeight) // table view is not full
                            atBottom = true;
                    }
                }
                if (atBottom)
                {
                    currentNativeOffset.ScrollBy(dy);
                }
            }
            if (newArranged.Width != oldArranged.Width)
            {
                // If re-arranged and not zero change, ought to relayout children.
                // Do in separate elements so they only get one update per cycle.
                // If size hasn't changed but position has, no need to re-layout.
                base.ReLayout(newArranged, setDisplayMode, InvalidationType.None);
            }
            else
            {
                // The width is unchanged, so only the size and position are taken and children
                // keep their current layout.
                this.Measured = newArranged.Size;
                this.Arranged = newArranged;
            }

            if (scrollable)
            {
                // because when arranging is done, calling DoArrange,
                // suggestedScroll may have been cleared to avoid unwanted changes.
                SuggestedScroll = new ListViewScrollModel(currentNativeOffset, false);
            }
            // The requested invalidation goes to the native list, not to the base ReLayout, which
            // was given InvalidationType.None.
            this.GetNativeListElement(false)?.Invalidate(invalidate);
        }
        #endregion

        #region GetElement
        /// <summary>
        /// Fetches the row element, and when requireLayout is true also runs Cells.Operate on that
        /// row's item and position.
        /// </summary>
        public IElement GetElement(int listPosition, bool requireLayout)
        {
            var host = this.GetElement(listPosition);
            var unused1 = host.Arranged;
            // debugging interactions
            if (requireLayout)
            {
                var datum = this[listPosition];
                // throws out the cached element. seems harsh.
                Cells.Operate(datum, listPosition);
            }
            // end debugging interactions
            var unused2 = host.Arranged;
            return host;
        }
        #endregion

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            return new List<IElement>(); // An empty list, by default don't fake accessibility info for the contents.
        }

        /// <summary>
        /// Only elements that already exist are collected; items without one are skipped.
        /// </summary>
        public override IEnumerable<IElement> GetExistingListCellChildren()
        {
            var list = new List<IElement>();
            foreach (var cell in this)
            {
                var element = cell.GetExistingElement();
                if (element != null)
                    list.Add(element);
            }
            return list;
        }

        #region IList<IListItem> implementation
        // All these implementations just refer to the underlying list
        public void ApplyChanges(bool clearPendingChangesAfterApplying = true)
        {
            CellsWithUpdates.ApplyChanges(clearPendingChangesAfterApplying);
        }
        /// <summary>
        /// Returns false when there is no live handler; otherwise the handler decides.
        /// </summary>
        public virtual bool CanDeleteRow(int rowIndex)
        {
            var handler = this.TryGetSelectionHandler();
            bool result = false;
            if (handler != null)
                result = handler.CanDeleteRow(rowIndex);
            return result;
        }
        /// <summary>
        /// Returns false when there is no live handler; otherwise the handler decides.
        /// </summary>
        public virtual bool DeleteRow(int rowIndex)
        {
            var handler = this.TryGetSelectionHandler();
            bool result = false;
            if (handler != null)
                result = handler.DeleteRow(rowIndex);
            return result;
        }

        public int IndexOf(IListItem item)
        {
            return Cells.IndexOf(item);
        }

        public void Insert(int index, IListItem item)
        {
            Cells.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            Cells.RemoveAt(index);
        }

        public void Add(IListItem item)
        {
            Cells.Add(item);
        }

        public void Clear()
        {
            Cells.Clear();
        }

        public bool Contains(IListItem item)
        {
            return Cells.Contains(item);
        }

        public void CopyTo(IListItem[] array, int arrayIndex)
        {
            Cells.CopyTo(array, arrayIndex);
        }

        public bool Remove(IListItem item)
        {
            return Cells.Remove(item);
        }

        public int Count
        {
            get { return Cells.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<IListItem> GetEnumerator()
        {
            return Cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Cells.GetEnumerator();
        }
        #endregion

        #region Copy exprt
        /// <summary>
        /// Each item's text is joined with a newline between items and none at the end. For
        /// example, items "A" and "B" give "A", NewLine, "B"; an empty list gives an empty string.
        /// </summary>
        public override string CopyText()
        {
            var items = this.GetCellsWithUpdates().Current;
            var result = "";
            var index = 0;
            foreach (var item in items)
            {
                if (index > 0)
                    result += System.Environment.NewLine;
                var el = item.GetElement(this, index);
                index++;
                result += el.CopyText();
            }
            return result;
        }
        #endregion
    }

    public static class ListViewModelDefaults
    {
        /// <summary>
        /// This is computed on each read from the main screen, as 0.9 screen centimetres.
        /// </summary>
        public static float MinimumRowHeight { get { return ScreenAdditions.ScreenCM(Screen.MainScreen, .9f); } }
    }

    public static class ListViewModels
    {
        static float ScreenCM(float cm)
        {
            return ScreenAdditions.ScreenCM(Screen.MainScreen, cm);
        }

        public static float DefaultSettingsMinimumRowHeight { get { return ScreenCM(.8f); } }
        public static float ListPickMinimumRowHeight { get { return ScreenCM(.8f); } }
        
        /// <summary>
        /// Sets the element's minimum and maximum width to the list width minus the horizontal
        /// scroller padding and the accessory padding for the row's accessory type. Padding is zero
        /// when there is no native list, and the accessory type is None when SafeEntry returns
        /// null. For example, a width of 320 with 8 of scroller padding and 30 of accessory padding
        /// gives 282.
        /// </summary>
        public static void DefaultPrep(ListViewModel lvm, IListItem cell, int index, float lvmWidth)
        {
            // First set the min and max width so that the height will be consistent and 
            // the text wraps properly. This is maybe platform-dependent.
            // compute deficit
            var scrollPad = lvm.GetNativeListElement(false)?.GetScrollerPadding() ?? ThicknessF.Zero;
            var widthDeficit = scrollPad.LinearWidth();
            var element = lvm.GetElement(index);
            var item = lvm.SafeEntry(index);
            AccessoryType at = item?.GetAccessoryType() ?? AccessoryType.None;

            var assumedAccessoryPadding = Screen.MainScreen.Extras.GetFrontEndAccessoryPadding(at);
            widthDeficit += assumedAccessoryPadding.LinearWidth();
            var adjustedWidth = lvmWidth - widthDeficit;
            element.MinWidth = element.MaxWidth = adjustedWidth;
        }
    }

    public static class ListViewUpdateAdditions
    {
        /// <summary>
        /// Selection, Preserve and PreserveAndScroll give true; any unlisted value gives false.
        /// </summary>
        public static bool ShouldScrollToCenter(this ListViewUpdateType updateType)
        {
            switch (updateType)
            {
                case ListViewUpdateType.None:
                case ListViewUpdateType.Replace:
                    return false;
                case ListViewUpdateType.Selection:
                case ListViewUpdateType.Preserve:
                case ListViewUpdateType.PreserveAndScroll:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Gives every row the same leading, equal to Height, which defaults to 2. It offers no row-top
    /// offset: GetYOffsetToRowTop returns NaN.
    /// </summary>
    public class ListViewSeparatorModel: IGetRowLeading
    {
        public Color Color { get; set; }
        public float Height { get; set; }
        public ListViewSeparatorModel(Color color, float height = 2)
        {
            Color = color;
            Height = height;
        }

        public float GetRowLeading(int rowIndex)
        {
            return Height;
        }

        public float GetYOffsetToRowTop(int rowIndex)
        {
            return float.NaN;
        }
    }

    public static class IListViewScrollPositionAddtions
    {
        /// <summary>
        /// True only when the resolved row is 0, the screen proportion and the position within the
        /// row are both 0, a native list exists, and the pixel offset from the row top is 0.
        /// RowIndex -1 on a one-item list resolves to 0. With no native list the result is false.
        /// </summary>
        public static bool IsZero(this IListViewScrollPosition position, IListViewModel model)
        {
            if (position.GetRowIndexForModel(model) == 0 &&
                position.GetScreenProportion() == 0 &&
                position.GetPositionWithinRow() == 0)
            { 
                var native = model.GetNativeListElement(false);
                if (native != null && position.GetYOffsetFromRowTop(native) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class IScrollViewScrollPositionAdditions
    {
        // Note - the result is a point,
        // not a scroll model, so it can't animate
        public static PointF GetOffsetForNativeScrollElement(
            this IScrollViewScrollPosition position,
            INativeScrollElement nativeModel)
        {
            var scrollElement = nativeModel.GetScrollElement();

            var viewportOrigin = nativeModel.GetNativeScrollOffset();
            var viewportSize = scrollElement.GetArranged().Size;
            var viewportRect =
                    new RectangleF(viewportOrigin, viewportSize);
                var toRect = position.GetScrollToRectForModel(scrollElement);
                PointF result;
            if (viewportRect.ContainsNaNAware(toRect))
                result = viewportOrigin;
            else
                result = RectangleFAdditions.ScrollTarget(
                    viewportRect,
                    viewportOrigin,
                    toRect
                );
            return result;
        }
    }

    public class ListViewScrollModel: ScrollModel<IListViewScrollPosition>
    {
        public ListViewScrollModel(
            IListViewScrollPosition position, 
            bool animate)
            : base(position, animate) {}
    }

    // I could make this a struct like I have done 
    // with some other things that will instantiate alot
    // I might want comparison ops.
    public class ListViewScrollPosition: IListViewScrollPosition
    {
        public ListViewScrollPosition(int rowIndex, float screenProportion, 
            float positionWithinRow, PointF overallOffset = default(PointF))
        {
            RowIndex = rowIndex;
            OverallOffset = overallOffset;
            ScreenProportion = screenProportion;
            PositionWithinRow = positionWithinRow;
        }

        /// <summary>
        /// Each access builds a new instance through ListViewScrollPositions.Bottom.
        /// </summary>
        public static ListViewScrollPosition Bottom => ListViewScrollPositions.Bottom;

        /// <summary>
        /// Bottom is the sentinel row -1 with every other field at zero. After ScrollBy(5), for
        /// example, the same position no longer counts as bottom.
        /// </summary>
        public bool IsBottom()
        {
            if (
                RowIndex == -1 &&
                OverallOffset == default(PointF) &&
                ScreenProportion == 0 &&
                PositionWithinRow == 0)
            {
                return true;
            }
            return false;
        }

        public override string ToString() // This is solely for debugging purposes
        {
            string result = $"{AnyType.DebugName(this)} row={RowIndex} offset={OverallOffset.Y}";
            if (ScreenProportion != 0)
                result += $" screenProportion={ScreenProportion}";
            if (PositionWithinRow != 0)
                result += $" withinRow={PositionWithinRow}";
            return result;
        }

        // Note that this does not do any delta checking,
        // so it is not idempotent if done on the same input twice.
        public void ScrollBy(float delta)
        {
            OverallOffset = new PointF(OverallOffset.X, delta + OverallOffset.Y);
        }

        /// <summary>
        /// Only ScreenProportion and OverallOffset.Y are checked; RowIndex and PositionWithinRow
        /// are not. The None position uses a NaN proportion.
        /// </summary>
        public bool ReadyToScroll()
        {
            var proportion = this.ScreenProportion;
            var positionY = this.OverallOffset.Y;
            return FloatAdditions.AllFinite(this.ScreenProportion, this.OverallOffset.Y);
        }

        /// <summary>
        /// Resolves the row index and clamps it to the last row. With Count 5, RowIndex 7 gives 4
        /// and RowIndex -1 gives 4; an empty list gives -1.
        /// </summary>
        private int GetLoopEnd(IListViewModel model)
        {
            var count = model.Count;
            var rowIndex = GetRowIndexForModel(model);
            return Math.Min(count - 1, rowIndex);
        }

        /// <summary>
        /// y is minus the model height times the proportion, plus the offset Y, plus the clamped
        /// row's height times the position within the row, with each part truncated to int. For
        /// example, height 400, proportion 0.25, offset 10, row height 60 and within-row 0.5 give
        /// -100 + 10 + 30 = -60. A null list view or model gives 0.
        /// </summary>
        public int GetYOffsetFromRowTop(INativeList listView)
        {
            var model = listView?.GetListViewModel();
            var y = 0;
            if (model != null)
            {
                var positionWithRow = PositionWithinRow;
                var proportion = ScreenProportion;
                var height = (int)model.Arranged.Height;
                y -= (int)(height * proportion);
                y += (int)OverallOffset.Y;
                int rowEnd = GetLoopEnd(model);
                if (rowEnd >= 0 && rowEnd < model.Count)
                {
                    var element = model.GetElement(rowEnd, true);
                    if (element != null)
                    {
                        var rowHeight = (int)element.Arranged.Height;
                        y += (rowHeight * positionWithRow).RoundToInt(); // From 0 to 1.0
                    }
                }
            }
            return y;
        }

        /// <summary>
        /// Sums the truncated heights of the rows before the clamped row, plus each row's leading.
        /// For example, rows of 40 and 50 with leading 2 and a clamped row of 2 give 94. Each row
        /// is fetched with requireLayout true, so Operate runs on each one.
        /// </summary>
        public float GetYRowTop(INativeList listView)
        {
            var model = listView.GetListViewModel();
            float y = 0;
            if (model != null)
            {
                var rowEnd = GetLoopEnd(model);
                for (var i = 0; i < rowEnd; i++)
                {
                    var rowElement = model.GetElement(i, true);
                    var rowHeight = (int)rowElement.Arranged.Height;
                    y += rowHeight;
                    var leading = listView.GetRowLeading(i);
                    y += leading;
                }
            }
            return y;
        }

        /// <summary>
        /// The content height minus the viewport height, never below 0. For example, 1000 and 400
        /// give 600, while 300 and 400 give 0.
        /// </summary>
        public  int MaxScrollY(INativeList listView)
        {
            var totalHeight = listView.GetScrollContentSize().Height;
            var tableHeight = listView.GetArranged().Height;
            var result = (int)(totalHeight - tableHeight);
            return Math.Max(0, result);
        }
        
        /// <summary>
        /// Bottom maps straight to MaxScrollY. Otherwise y is the row top plus the offset from the
        /// row top, capped at the combined row height minus the model height, then floored at 0.
        /// For example, 94 + (-60) gives 34.
        /// </summary>
        public int GetYOffsetForListView(INativeList listView)
        {
            if (this.IsBottom())
                return this.MaxScrollY(listView);
            var yRowTop = this.GetYRowTop(listView);
            var yOffset = this.GetYOffsetFromRowTop(listView);
            var y = yRowTop + yOffset; // starts as unpinned, gets checked below
            var model = listView.GetListViewModel();
            if (model != null)
            {
                var height = (int)model.Arranged.Height;
                var lastRowBottom = model.CombinedHeightOfAllRows(listView) - height;
                if (y > lastRowBottom)
                    y = (int)lastRowBottom;
            }
            // this code appears to violate our axiom that natives don't require
            // negative x and y
            if (y < 0)
                y = 0;
            return y.RoundToInt();
        }
        internal float ScreenProportion { get; set; }
        public float GetScreenProportion()
        {
            return ScreenProportion;
        }
        internal int RowIndex { get; set; }
        internal PointF OverallOffset { get; set; }

        /// <summary>
        /// A negative index counts back from the end. For example, -1 with Count 10 gives 9, while
        /// -1 on an empty list stays -1.
        /// </summary>
        public int GetRowIndexForModel(IListViewModel model)
        {
            var result = RowIndex;
            if (result < 0)
                result += model.Count;
            return result;
        }

        public float GetPositionWithinRow()
        {
            return PositionWithinRow;
        }

        internal float PositionWithinRow { get; set; }
    }

    public static class ListViewScrollPositions
    {
        // These static functions are for easy instantiation.
        // There's no reason to modify after instantiation so I'm not
        // generating code to do that.
        public static IListViewScrollPosition FromOffset(
            PointF contentOffset
            ) {
            // Row 0 with no proportion or within-row part, so only the given content offset
            // positions the list.
            return new ListViewScrollPosition(
                0, 0, 0, contentOffset);
        }

        public static IListViewScrollPosition FromRowOffset(int rowIndex, float dy)
        {
            return new ListViewScrollPosition(
                rowIndex, 0, 0, new PointF(0, dy));
        }

        public static IListViewScrollPosition FromOffset(float y)
        {
            return FromOffset(new PointF(0, y));
        }

        public static ListViewScrollPosition Bottom
        {
            get
            {
                return new ListViewScrollPosition(
                    -1, 0, 0);
            }
        }

        /// <summary>
        /// Row 0 with ScreenProportion 1 and PositionWithinRow 1. In GetYOffsetFromRowTop this
        /// subtracts the full model height and adds the full height of row 0.
        /// </summary>
        public static ListViewScrollPosition Top
        {
            get
            {
                return new ListViewScrollPosition(
                    0, 1, 1);
            }
        }

        /// <summary>
        /// The NaN proportion makes ReadyToScroll false for this position.
        /// </summary>
        public static ListViewScrollPosition None
        {
            get
            {
                return new ListViewScrollPosition(
                    0, Single.NaN, 0);
            }
        }

        /// <summary>
        /// Converts a pixel offset into the top visible row plus a remainder. For example, offset
        /// 250 with top row 3 at y 220 gives FromRowOffset(3, 30). A null list or a height that is
        /// not positive gives None.
        /// </summary>
        public static IListViewScrollPosition FromOffsetAndNativeListView(float offset, INativeList list)
        {
            IListViewScrollPosition result = None;
            if (list != null)
            {
                var height = list.GetArranged().Height;
                if (height > 0)
                {
                    var rowIndex = list.GetTopVisibleRow();
                    var toRow = new ListViewScrollPosition(rowIndex, 0, 0);
                    var y = toRow.GetYOffsetForListView(list);
                    var fixup = offset - y;
                    result = FromRowOffset(rowIndex, fixup);
                }
            }
            return result;
        }
    }

    public abstract class ScrollModel<TScrollPosition>: IScrollModel
        where TScrollPosition: class, IGenericScrollPosition
    {
        /// <summary>
        /// False when no position is set; otherwise the position decides.
        /// </summary>
        public bool ReadyToScroll()
        {
            var result = false;
            IGenericScrollPosition scrollPosition = ScrollPosition;
            if (scrollPosition != null)
            {
                if (scrollPosition.ReadyToScroll())
                    result = true;
            }
            return result;
        }

        public bool Animate { get; set; }
        public TScrollPosition ScrollPosition { get; set; }
        public ScrollModel(TScrollPosition position, bool animate)
        {
            this.Animate = animate;
            this.ScrollPosition = position;
        }
    }

    public class ScrollViewScrollModel: ScrollModel<IScrollViewScrollPosition>
    {
        public ScrollViewScrollModel(
            IScrollViewScrollPosition position,
            bool animate
        ): base(position, animate) {}
    }

    public static class ScrollViewScrollModels
    {
        /// <summary>
        /// Both models are built once and share the static positions, without animation.
        /// </summary>
        public static ScrollViewScrollModel Origin { get; } = new ScrollViewScrollModel(
            ScrollViewScrollPositions.Origin, false);
        public static ScrollViewScrollModel Bottom { get; } = new ScrollViewScrollModel(
            ScrollViewScrollPositions.Bottom, false);
    }

    public static class ScrollViewScrollPositions
    {
        // These are intended to be constant model objects,
        // do not modify them!
        public static ScrollViewScrollRectangle Origin { get; } =
            new ScrollViewScrollRectangle(
                new RectangleF(0, 0, 1, 1)
            );
        public static IScrollViewScrollPosition Bottom {get; } =
            // This is kind of hackish, 
            // but sufficient.
            new ScrollViewScrollProportion(1);
    }

    // This could stand a better name but it is what works
    // in the context.
    public class ScrollViewScrollProportion: IScrollViewScrollPosition
    {
        public double Proportion { get; set; }
        public ScrollViewScrollProportion(double proportion)
        {
            this.Proportion = proportion;
        }

        /// <summary>
        /// The proportion times the content height, clamped to height - 1, then rounded down, as a
        /// 1 by 1 rectangle. For example, height 1000 with proportion 1 gives 1000, clamped to 999.
        /// A height of 0 gives an empty rectangle.
        /// </summary>
        public RectangleF GetScrollToRectForModel(IScrollElement model)
        {
            var arranged = model.GetScrollContentElement().GetArranged();
            var height = arranged.Height;
            if (height == 0)
                return default(RectangleF);
            float toPosition = (float)this.Proportion * height;
            // Clamp to prevent wrapping the node fileEdges around the surface,
            // which can cause a crash
            if (toPosition + 1 > height)
                toPosition = height - 1;
            toPosition = toPosition.RoundDownToFloat();
            return new RectangleF(0, toPosition, 1, 1);
        }

        /// <summary>
        /// Always true, whatever the proportion.
        /// </summary>
        public bool ReadyToScroll()
        {
            return true;
        }
    }

    public class ScrollViewScrollRectangle:
        IScrollViewScrollPosition
    {
        public RectangleF ScrollToRect { get; set; }
        public ScrollViewScrollRectangle(RectangleF scrollToRect)
        {
            this.ScrollToRect = scrollToRect;
        }

        /// <summary>
        /// The stored rectangle is intersected with the content's arranged size placed at the
        /// origin, so any part outside the content is dropped.
        /// </summary>
        public RectangleF GetScrollToRectForModel(IScrollElement model)
        {
            var scrollContent = model.GetScrollContentElement();
            var scrollToRect = this.ScrollToRect;
            var visRect = scrollContent.Arranged.Size.ToRectangleF();
            return scrollToRect.Intersection(visRect);
        }

        /// <summary>
        /// Accepts coordinates from -10000, or from 0 when negatives are not allowed, up to but not
        /// including 1000000.
        /// </summary>
        private bool _CoordOK(float coord, bool negOK)
        {
            var negPart = negOK ? -10000 : 0;
            return coord >= negPart && coord < 1000000;
        }

        /// <summary>
        /// X and Y may go down to -10000, but Width and Height must not be negative. A NaN fails
        /// every comparison, so the result is false.
        /// </summary>
        public bool ReadyToScroll()
        {
            var rect = this.ScrollToRect;
            return 
                _CoordOK(rect.X, true) &&
                _CoordOK(rect.Y, true) &&
                _CoordOK(rect.Width, false) &&
                _CoordOK(rect.Height, false);
        }
    }
}
