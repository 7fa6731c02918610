/*
 * A list section that is itself an element and also an IList of items, with every list operation
 * forwarded to the current list inside a ManagedListWithUpdates. The layout operator from
 * LayoutCell is installed on that list when the list is assigned and again on each Arrange, so
 * cells get the arranged width and the row minimum height before they are laid out. Selection and
 * accessory taps go to a handler held by weak reference, and they do nothing once that handler is
 * gone. The native list reports its top visible row through CacheNativeScrollOffset, and
 * GetThenClearSuggestedScroll hands that out once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Collections;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.SystemKeyboard;
using System.Diagnostics;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Gestures;
using System.Drawing;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ListViewSectionModel : BorderedElement,
    IList<IListItem>,
    ICollection<IListItem>,
    IEnumerable<IListItem>,
    IEnumerable,
    IAccessoryBindingTarget,
    ISelectItem,
    ITitle,
    IPostArrangeAction,
    IScrollableElement, IGetNativeScrollOffset, IBindAccessory, IBindSelectItem, ITouchHandler, IHideSystemKeyboard
    {
        /// <summary>
        /// Wraps each element in an ElementListItem lazily through Select; the sequence is only
        /// enumerated by the overload that consumes it.
        /// </summary>
        public static ListViewSectionModel CreateOrUpdate(
            IEnumerable<IElement> elements,
            TitleBarInfo info, IListSelectionHandler listContext, ListViewSectionModel recycleMe)
        {
            var items = elements.Select(HelperFunctionForLinq);
            return CreateOrUpdate(items, info, listContext, recycleMe);
        }
        /// <summary>
        /// With no model to recycle, this builds a new one; otherwise it reuses recycleMe, swaps in
        /// the title bar, replaces the items through UpdateAll and clears the selection to -1. The
        /// handler, separator model and other settings of the reused model stay as they were.
        /// </summary>
        public static ListViewSectionModel CreateOrUpdate(
            IEnumerable<IListItem> items,
            TitleBarInfo info, IListSelectionHandler listContext, ListViewSectionModel recycleMe)
        {
            ListViewSectionModel rtn;
            if (recycleMe == null)
            {
                rtn = new ListViewSectionModel(items, info, listContext);
            }
            else
            {
                rtn = recycleMe;
                rtn.TitleBarInfo = info;
                rtn.CellsWithUpdates.UpdateAll(items);
                rtn._IndexOfSelectedItem = -1;
            }
            return rtn;
        }
        static Func<IElement, ElementListItem> HelperFunctionForLinq = (e) => new ElementListItem(e);

        public ListViewSectionModel(IEnumerable<IElement> elements,
            TitleBarInfo info, IListSelectionHandler listContext)
            : this(elements.Select(HelperFunctionForLinq),
            info, listContext)
        {
        }

        public ListViewSectionModel(IEnumerable<IListItem> data,
            TitleBarInfo info, IListSelectionHandler listContext)
            : this(ListViewModelStatics.DefaultManagedListWithUpdates(data), info, listContext)
        {
        }

        public ListViewSectionModel(ManagedListWithUpdates<IListItem> data,
            TitleBarInfo info, IListSelectionHandler listContext)
        {
            // Held weakly so this model doesn't keep the handler alive; SelectItem and
            // AccessoryButtonTapped do nothing once it has been collected.
            this.ListContext = new WeakReference<IListSelectionHandler>(listContext);

            this.TitleBarInfo = info;

            UseScrollElement = false;
            // Assigning through the setter also installs the layout operator on the list's current
            // items.
            CellsWithUpdates = data;
            _IndexOfSelectedItem = -1;
        }

        public bool UseScrollElement
        {
            get;
            set;
        }

        public void ForceReloadNextUpdate()
        {
            CellsWithUpdates.ForceReloadNextUpdate();
        }

        public LinearMeasure MinimumRowHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Only asserts, in debug builds, that the passed list is the one already held; it stores
        /// nothing, so a different list is ignored.
        /// </summary>
        public void Update(ManagedListWithUpdates<IListItem> updates)
        {
            var same = updates == CellsWithUpdates;
            Debug.Assert(same, "Have to replace the reference because of construction order");
        }

        public int VersionNumber
        {
            get
            {
                var rtn = CellsWithUpdates.Version;
                return rtn;
            }
        }

        public bool AcceptsItemClicks
        {
            get;
            set;
        }

        public override void Initialize()
        {
            base.Initialize();
            MinimumRowHeight = LinearMeasure.Empty;
            AcceptsItemClicks = true;
        }

        /// <summary>
        /// In this class every row gets the same MinimumRowHeight; subclasses can override this to
        /// vary it by row index.
        /// </summary>
        public virtual float GetMinimumRowHeight(int iRow)
        {
            var rtn = (float)MinimumRowHeight;
            return rtn;
        }

        /// <summary>
        /// Records the native list's top visible row as a suggested scroll at offset 0; if there is
        /// no native list, the earlier suggestion is kept.
        /// </summary>
        public override void CacheNativeScrollOffset()
        {
            var nle = this.GetNativeListElement(false);
            if (nle != null)
            {
                var firstRow = nle.GetTopVisibleRow();
                var pos = new ListViewScrollPosition(firstRow, 0, 0);
                var model = new ListViewScrollModel(pos, false);
                SuggestedScroll = model;
            }
        }

        /// <summary>
        /// The selected index is recorded only while the handler is still alive, and only after the
        /// handler has been told about the item at that position.
        /// </summary>
        public void SelectItem(int position)
        {
            IListSelectionHandler listContext;
            ListContext.TryGetTarget(out listContext);
            if (listContext != null)
            {
                IListItem item = this[position];
                listContext.SelectItem(item, position, null);
                _IndexOfSelectedItem = position;
            }
        }

        /// <summary>
        /// Values below -1 are ignored; -1 means nothing is selected, which matches the
        /// constructor's starting value.
        /// </summary>
        public void SetIndexOfSelectedItemWithoutSideEffects(int index)
        {
            if (index >= -1)
            {
                _IndexOfSelectedItem = index;
            }
        }

        int _IndexOfSelectedItem
        {
            get;
            set;
        }

        public int GetIndexOfSelectedItem()
        {
            return _IndexOfSelectedItem;
        }

        /// <summary>
        /// The item's accessory action runs only when the handler is also an IListScreenContext;
        /// otherwise the tap is dropped.
        /// </summary>
        public void AccessoryButtonTapped(int position)
        {
            var item = this[position];
            var action = item.GetAccessoryAction();
            IListSelectionHandler ctxt;
            ListContext.TryGetTarget(out ctxt);
            var lsc = ctxt as IListScreenContext;
            if (lsc != null)
            {
                action.PerformInContext(lsc);
            }
        }

        /// <summary>
        /// If the native view reports Enqueued, nothing happens here. Otherwise, including when
        /// there is no recycling view and cr is null, each cell whose element already exists
        /// recycles its native tree.
        /// </summary>
        public void RecycleAll()
        {
            var nle = GetNativeElement();
            var rv = nle as IRecycleView;
            var cr = rv?.CanRecycle();
            if (cr != RecyclingResult.Enqueued || cr == null)
            {
                foreach (var listItem in this)
                {
                    var element = listItem.GetExistingElement();
                    if (element != null)
                    {
                        element.RecycleNativeTree();
                    }
                }
            }
        }

        internal ListViewSeparatorModel SeparatorModel
        {
            get;
            set;
        }

        public ListViewSeparatorModel GetSeparatorModel()
        {
            var rtn = SeparatorModel;
            return rtn;
        }

        public override void ClearAllCaches()
        {
            var cells = Cells;
            cells.ResetAll();
            base.ClearAllCaches();
        }

        public WeakReference<IListSelectionHandler> ListContext
        {
            get;
            private set;
        }

        public override ElementType GetElementType()
        {
            // The scroll variant is chosen only when UseScrollElement has been set; the
            // constructors leave it false.
            if (UseScrollElement)
            {
                return ElementType.ScrollList;
            }
            return ElementType.List;
        }

        public ListViewScrollModel SuggestedScroll
        {
            private get;
            set;
        }

        /// <summary>
        /// Hands out the suggestion once and clears it, so a later call returns null until
        /// CacheNativeScrollOffset or the setter stores a new one.
        /// </summary>
        public ListViewScrollModel GetThenClearSuggestedScroll()
        {
            var rtn = SuggestedScroll;

            SuggestedScroll = null;

            return rtn;

        }

        public TitleBarInfo TitleBarInfo
        {
            get;
            set;
        }

        public TitleBarInfo GetTitleBarInfo()
        {
            return TitleBarInfo;
        }

        ManagedListWithUpdates<IListItem> _CellsWithUpdates
        {
            get;
            set;
        }

        public ManagedListWithUpdates<IListItem> CellsWithUpdates
        {
            get
            {
                return _CellsWithUpdates;
            }
            // Each list assigned here gets LayoutCell on its current items first, so cells that
            // are operated on before the next Arrange are still sized; if the width isn't positive
            // yet, the installed operator does nothing.
            private set
            {
                var cwu = value;
                var current = cwu.Current;
                current.IdempotentOperator = LayoutCell;
                _CellsWithUpdates = cwu;
            }
        }
        public ManagedList<IListItem> Cells
        {
            get
            {
                var current = CellsWithUpdates;
                var rtn = current.Current;
                return rtn;
            }
        }
        public IListItem this[int cellIndex]
        {
            get
            {
                var cells = Cells;

                IListItem rtn = null;
                // The cast to object forces a plain reference null check that bypasses any ==
                // overload; with no list, the getter returns null instead of throwing.
                if ((object)cells != null)
                    rtn = cells[cellIndex];
                return rtn;
            }
            set
            {
                var cells = Cells;
                cells[cellIndex] = value;
            }
        }
        public int Rows
        {
            get
            {
                var cells = Cells;
                var rtn = cells.Count;
                return rtn;
            }
        }

        /// <summary>
        /// Built fresh on each read from the current arranged width. When that width is positive
        /// and finite, the action raises each cell element's MinHeight toward the row minimum and
        /// pins MinWidth and MaxWidth to the width. If the platform needs heights before creating
        /// items, it also lays the element out in a box of that width and unbounded height; a width
        /// of 320, for example, gives a box of 320 by LinearMeasure.MaxValue. Any other width
        /// yields an action that does nothing.
        /// </summary>
        private Action<IListItem,int> LayoutCell
        {
            get
            {
                var width = Arranged.Width;
                if (width > 0 && width < float.MaxValue)
                {
                    var cellAvailable = new RectangleF(0, 0, width, LinearMeasure.MaxValue);
                    var needHeights = OperatingSystem.NeedsListViewItemHeightsBeforeItemCreation;

                    Action<IListItem, int> rtn = (cell,index) =>
                    {
                        var minHeightLM = this.GetMinimumRowHeight(index);
                        var minHeight = (LinearMeasure)minHeightLM;
                        var element = cell.GetElement();
                        var l = element.MinHeight;
                        var max = LinearMeasureAdditions.MaxDefined(l, minHeight);
                        element.MinHeight = max;
                        element.MinWidth = element.MaxWidth = width;
                        if (needHeights)
                        {
                            element.Layout(cellAvailable);
                        }
                    };

                    return rtn;
                }

                return (cell,index) => { };
            }
        }

        public Action PostArrangeAction
        {
            get;
            set;
        }

        public override void Arrange(System.Drawing.RectangleF available)
        {
            // The width is read before base.Arrange so it can be compared with the new one. A
            // previous width of 0 counts as no change, while 320 followed by 480 clears the layout
            // and resets the cells.
            var prevWidth = Arranged.Width;
            base.Arrange(available);
            var newWidth = available.Width;
            var fWidthChanged = prevWidth > 0 && newWidth != prevWidth;

            if (fWidthChanged)
            {
                ClearLayout();
            }

            var cells = Cells;
            if (fWidthChanged)
            {
                cells.ResetAll();
            }
            // The operator is rebuilt from the width as it stands after base.Arrange, then
            // OperateAll(false) applies it to the cells, and PostArrangeAction runs last if it is
            // set.
            var ico = LayoutCell;
            cells.IdempotentOperator = ico;
            cells.OperateAll(false);

            var action = this.PostArrangeAction;
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Raises the cell element's MinHeight toward the row minimum and binds the element to this
        /// section at that position for accessory and selection callbacks. An element that doesn't
        /// implement IBindAccessory or IBindSelectItem makes its cast throw InvalidCastException.
        /// </summary>
        public IElement GetElement(int listPosition)
        {
            var c = this[listPosition];
            var rtn = c.GetElement();
            var origMinHeight = rtn.MinHeight;
            var minHeight = (LinearMeasure)GetMinimumRowHeight(listPosition);
            var l = LinearMeasureAdditions.MaxDefined(origMinHeight, minHeight);
            rtn.MinHeight = l;

            rtn.MinHeight = LinearMeasureAdditions.MaxDefined(rtn.MinHeight, origMinHeight);

            var ba = (IBindAccessory)rtn;
            ba.BindAccessory(this, listPosition);

            var ss = (IBindSelectItem)rtn;
            ss.BindSelectItem(this, listPosition);

            return rtn;
        }

        /// <summary>
        /// With requireLayout set, the cell is also passed through the list's installed operator
        /// for this position before the element is returned.
        /// </summary>
        public IElement GetElement(int listPosition, bool requireLayout)
        {
            var rtn = GetElement(listPosition);
            if (requireLayout)
            {
                var cell = this[listPosition];
                var cells = Cells;

                cells.Operate(cell, listPosition);
            }
            return rtn;
        }
        /// <summary>
        /// Returns an empty list; cell elements are reached through GetExistingListCellChildren
        /// instead.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var rtn = new List<IElement>();
            return rtn;
        }

        /// <summary>
        /// Collects only elements that already exist, skipping each cell whose GetExistingElement
        /// returns null.
        /// </summary>
        public override IEnumerable<IElement> GetExistingListCellChildren()
        {
            var rtn = new List<IElement>();
            foreach (var cell in this)
            {
                var element = cell.GetExistingElement();
                if (element != null)
                {
                    rtn.Add(element);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Forwards to the native element only when it supports IInvalidateSelection; otherwise the
        /// call does nothing.
        /// </summary>
        public void InvalidateSelection()
        {
            var nle = GetNativeElement();
            var iv = nle as IInvalidateSelection;
            if (iv == null)
            {
                return;
            }
            iv.InvalidateSelection();
        }

        /// <summary>
        /// These IList members forward to Cells, the current list inside CellsWithUpdates, and edit
        /// it directly.
        /// </summary>
        public int IndexOf(IListItem item)
        {
            var rtn = this.Cells.IndexOf(item);
            return rtn;
        }

        public void Insert(int index, IListItem item)
        {
            this.Cells.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.Cells.RemoveAt(index);
        }

        public void Add(IListItem item)
        {
            this.Cells.Add(item);
        }

        public void Clear()
        {
            this.Cells.Clear();
        }

        public bool Contains(IListItem item)
        {
            var rtn = this.Cells.Contains(item);
            return rtn;
        }

        public void CopyTo(IListItem[] array, int arrayIndex)
        {
            this.Cells.CopyTo(array, arrayIndex);
        }

        public bool Remove(IListItem item)
        {
            var rtn = this.Cells.Remove(item);
            return rtn;
        }

        public int Count
        {
            get
            {
                var rtn = this.Cells.Count;
                return rtn;
            }
        }

        /// <summary>
        /// Always false, because the section can be edited through these members.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public System.Collections.Generic.IEnumerator<IListItem> GetEnumerator()
        {
            var rtn = this.Cells.GetEnumerator();
            return rtn;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            var rtn = this.Cells.GetEnumerator();
            return rtn;
        }
    }
}
