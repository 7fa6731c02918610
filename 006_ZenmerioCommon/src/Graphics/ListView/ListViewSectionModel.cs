/*
 * A list section element that wraps a managed list of items with pending updates and lays out each
 * row's element at the section's width. Selection, accessory taps and row deletion are forwarded
 * to a weakly held selection handler. The current cells carry an idempotent layout operator that
 * is rebuilt whenever the section is arranged. Rows are therefore laid out on demand through
 * GetElement(index, true), or all together in DoArrange. ReLayout treats position changes as
 * native scrolling: it pushes the delta into the native list offset and stores that offset as a
 * suggested scroll, which GetSuggestedScroll can hand out once. The IList members all delegate to
 * the current cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Collections;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics.ListView
{
	public class ListViewSectionModel : 
        BorderedElement,
        IListViewSectionModel
	{
		/// <summary>
		/// Wraps a plain sequence in the default managed list with updates, then uses the main
		/// constructor.
		/// </summary>
		public ListViewSectionModel(IEnumerable<IListItem> data, IListSelectionHandler listContext)
			: this (ManagedLists.DefaultManagedListWithUpdates(data), listContext)
		{}

        /// <summary>
        /// Height cap for the area available when laying out cells. It starts at the largest
        /// measure and is read only when LayoutCell builds a new operator.
        /// </summary>
        LinearMeasure _MaxCellHeight { get; set; } = LinearMeasure.MaxValue;

        /// <summary>
        /// The handler is held through a WeakReference, so this section does not keep it alive. No
        /// item starts selected (-1).
        /// </summary>
        public ListViewSectionModel(ManagedListWithUpdates<IListItem> data, IListSelectionHandler listContext)
		{
			ListContext = new WeakReference<IListSelectionHandler>(listContext);
            UseScrollElement = false;
            // Assigning through the property installs a layout operator on the current cells for
            // the width arranged so far. A width of 0 gives an operator that does nothing until
            // DoArrange replaces it.
            CellsWithUpdates = data;
            _IndexOfSelectedItem = -1;
		}

        /// <summary>
        /// When true, GetElementType reports ScrollList instead of List.
        /// </summary>
        public bool UseScrollElement { get; set; }

        public void ForceReloadNextUpdate()
        {
            CellsWithUpdates.ForceReloadNextUpdate();
        }

        /// <summary>
        /// Does nothing when no native list element exists yet.
        /// </summary>
        public void NativeReload(bool forceFromScratch = false)
        {
            var list = this.GetNativeListElement();
            if (list == null)
            {
                return;
            }
            list.NativeReload(forceFromScratch);
        }



        LinearMeasure _MinimumRowHeight { get; set; } 

        /// <summary>
        /// Changing the value pushes it to the existing elements of both current and pending cells;
        /// cells without an element yet are skipped. Setting an equal value does nothing.
        /// </summary>
        public LinearMeasure MinimumRowHeight
        {
            get
            {
                return _MinimumRowHeight;
            }
            set
            {
                if (_MinimumRowHeight != value)
                {
                    _MinimumRowHeight = value;
                    var cellsWithUpdates = CellsWithUpdates;
                    if (cellsWithUpdates != null)
                    {
                        var allCells = cellsWithUpdates
                            .GetCurrentAndPending();
                        foreach (var cell in allCells)
                        {
                            var element = cell?.GetExistingElement();
                            if (element != null)
                            {
                                element.MinHeight = value;
                            }
                        }
                    }
                }
            }
        }

        public int VersionNumber
        {
            get
            {
                var result = CellsWithUpdates.Version;
                return result;
            }
        }

        public bool AcceptsItemClicks { get; set; }

        /// <summary>
        /// Resetting the minimum row height goes through the setter, so any existing cell elements
        /// are updated too.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            MinimumRowHeight = LinearMeasure.Empty;

            AcceptsItemClicks = true;
        }

		/// <summary>
		/// Per-row hook for subclasses; the base ignores iRow and returns the shared minimum as a
		/// float.
		/// </summary>
		public virtual float GetMinimumRowHeight(int iRow)
		{
			return (float)MinimumRowHeight;
		}

        /// <summary>
        /// Keeps only the native list's top visible row, with zero offsets, as the suggested
        /// scroll. Without a native list, nothing changes.
        /// </summary>
        public override void CacheNativeScrollOffset()
        {
            var nativeList = this.GetNativeListElement();
            if (nativeList != null)
            {
                var iTopRow = nativeList.GetTopVisibleRow();
                var listOffset = new ListViewScrollPosition(
					iTopRow,
					0f,
					0f,
					default(PointF));
				var newSuggestion = new ListViewScrollModel(listOffset, false);
				this.SuggestedScroll = newSuggestion;
            }
        }

        /// <summary>
        /// Returns null once the handler has been collected.
        /// </summary>
        public IListSelectionHandler TryGetSelectionHandler()
        {
            IListSelectionHandler result;
            ListContext.TryGetTarget (out result);
            return result;
        }

        /// <summary>
        /// Selection is forwarded and recorded only while the handler is alive; otherwise the
        /// stored index stays unchanged.
        /// </summary>
        public void SelectItem(int position)
        {
            var context = TryGetSelectionHandler ();
            if (context != null) {
                var item = this [position];
                context.SelectItem (item, position, null);
                _IndexOfSelectedItem = position;
            }
        }

        /// <summary>
        /// An item that is not in the current cells (index -1) is ignored.
        /// </summary>
        public void SelectItem(IListItem item)
        {
            var position = IndexOf(item);
            if (position != -1)
            {
                SelectItem(position);
            }
        }

        /// <summary>
        /// Only a handler that is an IListScreenContext can act on the tap. A plain handler, or a
        /// collected one, yields false.
        /// </summary>
        public bool AccessoryButtonTapped(int position)
        {
            var item = this[position];
            var context = TryGetSelectionHandler();
            if (context is IListScreenContext)
            {
                return ((IListScreenContext)context).AccessoryButtonTapped(item, position);
            }
            return false;
        }

        public void AccessoryButtonTapped(IListItem item)
        {
            var position = IndexOf(item);
            if (position == -1)
            {
                return;
            }
            AccessoryButtonTapped(position);
        }

        /// <summary>
        /// Values below -1 are ignored. The handler is not called, and larger values are stored
        /// without a range check.
        /// </summary>
        public void SetIndexOfSelectedItemWithoutSideEffects(int index)
        {
            if (index >= -1)
            {
                _IndexOfSelectedItem = index;
            }
        }

        int _IndexOfSelectedItem { get; set;}

        /// <summary>
        /// Answers the index of the list item that was indicated when this ListViewSectionModel was "clicked".
        /// Answers -1 when there's no such item.
        /// </summary>
		public int GetIndexOfSelectedItem()
		{
            return _IndexOfSelectedItem;
		}

        /// <summary>
        /// Recycles the native trees of existing cell elements unless the native element is an
        /// IRecycleView answering DontRecycleHierarchy. A null or non-recycler native element
        /// leaves status null, which differs from that value, so recycling proceeds.
        /// </summary>
        public void RecycleAll()
        {
            var native = GetNativeElement();
            var recycler = native as IRecycleView;
            var status = recycler?.CanRecycle();
            if (status != RecyclingResult.DontRecycleHierarchy)
            {
                foreach (var item in this)
                {
                    var element = item.GetExistingElement();
                    element?.RecycleNativeTree();
                }
            }
        }

        /// <summary>
        /// Runs the current layout operator over all cells, passing true where DoArrange passes
        /// false.
        /// </summary>
        public void RecalculateCellLayouts()
        {
            Cells.OperateAll(true);
        }

        /// <summary>
        /// Reuses recycleMe when one is given: its items are replaced through UpdateAll and the
        /// selection resets to -1. The listContext argument is not applied in that case, so the
        /// earlier handler stays.
        /// </summary>
        internal static ListViewSectionModel CreateOrUpdate(IEnumerable<IListItem> items, IListSelectionHandler listContext, ListViewSectionModel recycleMe)
        {
			ListViewSectionModel result;
            if (recycleMe == null)
            {
                result = new ListViewSectionModel(items, listContext);
		    }
            else
            {
                result = recycleMe;
                result.CellsWithUpdates.UpdateAll(items);
              	result._IndexOfSelectedItem = -1;
            }
            return result;
		}

        /// <summary>
        /// Wraps each element as a concrete list item, then follows the same create-or-reuse path.
        /// </summary>
        public static ListViewSectionModel CreateOrUpdate(IEnumerable<IElement> elements, IListSelectionHandler listContext, ListViewSectionModel recycleMe)
        {
            var items = elements.Select(ListItems.Concrete);
            var result = CreateOrUpdate(items, listContext, recycleMe);
            return result;
        }

        /// <summary>
        /// The separator view, or null if no separator
        /// </summary>
        /// <value>The separator.</value>
        public ListViewSeparatorModel SeparatorModel { get; set; }

        public ListViewSeparatorModel GetSeparatorModel()
        {
            var result = SeparatorModel;
            return result;
        }

        public WeakReference<IListSelectionHandler> ListContext { get; private set; }

        public override ElementType GetElementType()
        {
            var iUseScroll = UseScrollElement;
            if (iUseScroll)
            {
                return ElementType.ScrollList;
            }
            return ElementType.List;
        }

        ListViewScrollModel _SuggestedScroll { get; set; }

        /// <summary>
        /// The getter is private; outside code reads the suggestion through GetSuggestedScroll.
        /// </summary>
        public ListViewScrollModel SuggestedScroll
        {
            private get
            {
                return _SuggestedScroll;
            }
            set
            {
                var changed = _SuggestedScroll != value;
                if (changed)
                {
                    _SuggestedScroll = value;
                }
            }
        }

        /// <summary>
        /// With clearAfterGetting true, a suggestion is handed out once and then reset to null.
        /// </summary>
        public ListViewScrollModel GetSuggestedScroll(bool clearAfterGetting)
        {
            var result = SuggestedScroll;
            if (clearAfterGetting)
            {
                SuggestedScroll = null;
            }
            return result;
        }

        ManagedListWithUpdates<IListItem> _CellsWithUpdates{ get; set; }

        public ManagedListWithUpdates<IListItem> GetCellsWithUpdates() => CellsWithUpdates;

        public ManagedListWithUpdates<IListItem> CellsWithUpdates
        {
            get
            {
				return _CellsWithUpdates;
			}
			private set
			{
				// The operator is bound to the width at assignment time; DoArrange replaces it on
				// every arrange.
				var current = value.Current;
				var width = (float)this.InternalArrangedWidth();
				current.IdempotentOperator = LayoutCell(width);
				_CellsWithUpdates = value;
			}
        }

        /// <summary>
        /// Only the current list, not pending changes; indexing, counting and the IList members all
        /// read from it.
        /// </summary>
        internal ManagedList<IListItem> Cells
        {
            get
            {
				var cellsWithUpdates = CellsWithUpdates;
				var result = cellsWithUpdates.Current;
				return result;
			}
        }

        /// <summary>
        /// Get or set a cell - caching for this element model
        /// </summary>
        public IListItem this[int cellIndex]
        {
            get
            {
                // A null current list yields null here instead of throwing.
                var result = Cells?[cellIndex];
                return result;
            }
            set
            {
				var cells = Cells;
                cells[cellIndex] = value;
            }
        }

        /// <summary>
        /// Answer the number of items in the list.
        /// </summary>
        public int Rows
        {
            get
            {
				var cells = Cells;
                var result = cells.Count;
                return result;
            }
        }

        /// <summary>
        /// Takes effect only when LayoutCell next builds an operator, which happens on the next
        /// DoArrange.
        /// </summary>
        public void SetMaxCellHeight(LinearMeasure value)
        {
			_MaxCellHeight = value;
        }

        protected virtual LinearMeasure GetMaxCellHeight()
        {
            return _MaxCellHeight;
        }

        /// <summary>
        /// Builds the per-cell layout operator, and only for widths strictly between 0 and
        /// float.MaxValue. Example: width 320 fixes each element at 320 wide, with an available
        /// rect 320 wide and as tall as the max cell height. Other widths get an operator that does
        /// nothing.
        /// </summary>
        Action<IListItem, int> LayoutCell(float width)
        {
            var iLay = width > 0f && width < float.MaxValue;
            if (iLay)
            {
                float maxCellHeight = (float)GetMaxCellHeight();

                var cellAvailable = new RectangleF(0f, 0f, width, maxCellHeight);
                // Read once when the operator is built, not per cell.
                var needHeights = WJOperatingSystem.Current.NeedsListViewItemHeightsBeforeRowCreation();

                var result = new Action<IListItem, int>( (cell, index) =>
                    {
                        IElement element = GetElement(index);
                        element.MaxWidth = (LinearMeasure)width;
                        element.MinWidth = (LinearMeasure)width;
                        // Full layout happens only when the platform needs heights before rows are
                        // created, or the element already has a native counterpart. Otherwise only
                        // the width bounds are set.
                        if (needHeights || element.GetNativeElement() != null)
                        {
                            element.Layout(cellAvailable);
                        }
                    }
                );
                return result;
            }
            return new Action<IListItem, int>( (cell, index) =>
                {
                }
            );
        }

        public Action PostArrangeAction { get; set; }

        /// <summary>
        /// Compares the assigned width, not the base result, with the previous arranged width. A
        /// change from an earlier positive width clears layout and resets all cells so they lay out
        /// again, e.g. 320 to 480 invalidates, but a first arrange from 0 does not. The operator is
        /// then rebuilt for the new width and run over all cells.
        /// </summary>
        public override SizeF DoArrange(SizeF assigned)
        {
            float oldArrangedWidth;
            var oldArranged = Arranged;
            oldArrangedWidth = oldArranged.Width;
            var truedArranged = base.DoArrange(assigned);
            float arrangedWidth = assigned.Width;
            var invalidate = oldArrangedWidth > 0f && arrangedWidth != oldArrangedWidth;
            if (invalidate)
            {
                ClearLayout(true);
            }
            var cells = Cells;
            if (invalidate)
            {
                cells.ResetAll();
            }
            var layoutCell = LayoutCell(arrangedWidth);
            cells.IdempotentOperator = layoutCell;
            cells.OperateAll(false);
            return truedArranged;
        }

        /// <summary>
        /// PostArrangeAction runs after the base arrange, when one is set.
        /// </summary>
        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            var postArrangeAction = PostArrangeAction;
            postArrangeAction?.Invoke();
        }

        public override void ReLayout(RectangleF newArranged, bool setDisplayMode, InvalidationType invalidate, PointF externalDXY = default(PointF))
        {
            // assume this method is used when scrolling the underlying native list:
            //
            // 1.) the externalDXY is the amount to scroll - from iOS or presumably Androis - this version assumes scrolling, and only modifies its arranged y, leavng x and dimensions the same.
            // 2.) architectural assumption is that there is no layout revision (or presumably at least from the modification caused by this method call) while scrolling, so that the cells do not have to updated and re-arranged again.
            // 3.) if width changes or measures change base.ReLayout is called to adjust stuff

            var oldArranged = Arranged;
            // Example: arranged Y moving from 100 to 80 with an external Y of -5 gives a delta of
            // (80 - 100) + (-5) = -25.
            float dY = (newArranged.Y - oldArranged.Y) + externalDXY.Y;
            var listOffset = GetNativeListOffset();
            var scroller = listOffset.ReadyToScroll();
            if (scroller)
            {
                // is it at the top?
                var isAtTop = listOffset.IsZero(this);
                var scroll = !isAtTop;
                // special case: at the top, scrolling is still allowed when the arranged height covers all rows
                if (!scroll)
                {
                    var nl = this.GetNativeListElement();
                    if (nl != null)
                    {
                        var combinedHeight = this.CombinedHeightOfAllRows(nl);
                        var arH = oldArranged.Height;
                        // Compares against the old arranged height. A NaN total from a row without
                        // an element makes this false, so scrolling stays blocked.
                        if (arH >= combinedHeight)
                        {
                            scroll = true;
                        }
                    }
                }
                if (scroll)
                {
                    listOffset.ScrollBy(dY);
                }
            }
            // At the same width, the measured size and arranged rect are copied directly and no
            // child is laid out again.
            if (newArranged.Width != oldArranged.Width)
            {
                base.ReLayout(newArranged, setDisplayMode, InvalidationType.None);
            }
            else
            {
                Measured = newArranged.Size;
                Arranged = newArranged;
            }

            // The scrolled offset becomes the suggested scroll that GetSuggestedScroll hands out.
            if (scroller)
            {
                SuggestedScroll = new ListViewScrollModel(listOffset, false);
            }
            var nativeList = this.GetNativeListElement();
            if (nativeList == null)
            {
                return;
            }
            // The native list is invalidated with the caller's value, while the base call above
            // always received None.
            nativeList.Invalidate(invalidate);
		}

        /// <summary>
        /// The item supplies its element, given this section and the row position.
        /// </summary>
        public IElement GetElement(int listPosition)
        {
            var item = this[listPosition];
            var element = item.GetElement(this, listPosition);
            return element;
        }

        /// <summary>
        /// With requireLayout, the cells' layout operator runs on this row, so the element is sized
        /// for the current width.
        /// </summary>
        public IElement GetElement(int listPosition, bool requireLayout)
        {
            var result = GetElement(listPosition);
            var arrangedBefore = result.Arranged;
            if (requireLayout)
            {
				var item = this[listPosition];
				var cells = Cells;
				cells.Operate(item, listPosition);
            }
            var arrangedAfter = result.Arranged;
            return result;
        }

		#region IElement overrides

		/// <summary>
		/// Returns an empty list, so cell elements are never default children;
		/// GetExistingListCellChildren lists only elements already created.
		/// </summary>
		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var result = new List<IElement>();
			return result;
		}

        public override IEnumerable<IElement> GetExistingListCellChildren()
        {
            var result = new List<IElement>();
            foreach (var item in this)
            {
                var element = item.GetExistingElement();
                if (element != null)
                {
                    result.Add(element);
                }
            }
            return result;
        }

        #endregion

        #region IList<IListItem> implementation

        /// <summary>
        /// Applies the managed list's pending changes, clearing them afterwards by default.
        /// </summary>
        public void ApplyChanges(bool clearPendingChangesAfterApplying = true)
        {
            var cellsWithUpdates = CellsWithUpdates;
            cellsWithUpdates.ApplyChanges(clearPendingChangesAfterApplying);
        }

		public int IndexOf(IListItem item)
		{
			var result = Cells.IndexOf(item);
            return result;
		}

        /// <summary>
        /// Both return false when the handler is gone or returns null.
        /// </summary>
        public bool CanDeleteRow(int rowIndex) => TryGetSelectionHandler()?.CanDeleteRow(rowIndex) ?? false;

        public bool DeleteRow(int rowIndex) => TryGetSelectionHandler()?.DeleteRow(rowIndex) ?? false;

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
			var result = Cells.Contains(item);
            return result;
		}

		public void CopyTo(IListItem[] array, int arrayIndex)
		{
			Cells.CopyTo(array, arrayIndex);
		}

		public bool Remove(IListItem item)
		{
			var result = Cells.Remove(item);
            return result;
		}

		public int Count
		{
			get
			{
				var result = Cells.Count;
                return result;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public IEnumerator<IListItem> GetEnumerator()
		{
			var result = Cells.GetEnumerator();
            return result;
		}

		#endregion

		#region IEnumerable implementation

		IEnumerator IEnumerable.GetEnumerator()
		{
			var result = Cells.GetEnumerator();
            return result;
		}

		#endregion
	}
}
