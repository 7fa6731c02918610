/*
 * Creates list view models and adds extension helpers that read from and act on them.
 * ListViewModelFactory exposes a subclass's typed DoCreate through the untyped
 * IListViewModelFactory.Create, and ListViewModelFactories.Default holds a shared instance. The
 * extensions handle scroll state, row heights, versions, selection and accessory taps by item, and
 * finding or deleting the row that contains an element. Row lookups go through the GetElement
 * extension, which also reparents each row element to the model. GetSuggestedRowHeight lays a row
 * out on demand before reading its height.
 */
using Zenmerio.Common.Graphics.ListView.Factories;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics.ListView
{
    public static class ListViewModelFactories
    {
        /// <summary>
        /// Public and assignable, so replacing it changes the factory that every reader of this
        /// field gets.
        /// </summary>
        public static IListViewModelFactory Default = new DefaultFactory();
    }

    public abstract class ListViewModelFactory<TListViewModel> : IListViewModelFactory
        where TListViewModel : IListViewModel
    {
        /// <summary>
        /// Subclasses implement only this; Create returns its typed result through the interface.
        /// </summary>
        public abstract TListViewModel DoCreate(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler);

        public ListViewModelFactory()
        {
        }

        public IListViewModel Create(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
        {
            return DoCreate(parent, items, handler);
        }
    }

    public static class IGetListViewModelAdditions
    {
        public static ListViewScrollModel GetListViewScrollModelFromModel(this IGetListViewModel getList, bool clearAfterGetting)
        {
            // A null source, or a source with no model, yields null. clearAfterGetting is passed
            // through to the model.
            var listViewModel = getList?.GetListViewModel();
            ListViewScrollModel scroll = null;
            if (listViewModel != null)
            {
                scroll = listViewModel.GetSuggestedScroll(clearAfterGetting);
            }
            return scroll;
        }

        public static FuzzyBool ContextIsPaused(this IGetListViewModel getModel)
        {
            // Maybe when there is no model or its selection handler isn't a screen context;
            // otherwise True or False from IsPaused.
            var handler = getModel.GetListViewModel()?.TryGetSelectionHandler() as Contexts.IScreenContext;
            return (handler == null) ? FuzzyBool.Maybe :
                      (handler.IsPaused() ? FuzzyBool.True : FuzzyBool.False);
        }

        public static float GetSuggestedRowHeight(this IGetListViewModel getModel, int rowIndex, float dividerHeight)
        {
            var model = getModel.GetListViewModel();
            var rowElement = model.GetElement(rowIndex);
            var packedSize = 0.0f;
            // A row with no layout yet is laid out here at the list's measured width and unbounded
            // height, but only when that width is finite and positive. Otherwise the row stays
            // unlaid and counts as 0 before the minimum applies.
            if (!rowElement.HasLayout && rowElement.CanLayoutTree())
            {
                var suggestedHeight = model.Measured.Width;
                if(suggestedHeight.IsFinite() && suggestedHeight > 0)
                {
                    var windowSize = new SizeF(suggestedHeight, float.MaxValue);
                    rowElement.Layout(windowSize);
                }
            }
            if (rowElement.HasLayout)
            {
                var rowElementSize = rowElement.Arranged.Size;

                // For example, an arranged height of 30 with a divider of 1 packs to 31.
                packedSize = rowElementSize.Height + dividerHeight;
            }
            var minHeight = model.GetMinimumRowHeight(rowIndex);
            // Rows shorter than the minimum are raised to it, except section titles; e.g. with a
            // minimum of 44, 31 becomes 44 unless the row is a title.
            if (packedSize < minHeight && !model[rowIndex].IsSectionTitle())
            {
                packedSize = minHeight;
            }
            Zenmerio.Common.Debugging.CommonDebug.FlagLog(rowElement, packedSize);
            return packedSize.ToFinite();
        }
    }

    public static class IListViewModelAdditions
    {
        public static float ComputeMaxRowHeight(this IListViewModel model)
        {
            var cnt = model.Count;
            var maxRowHeight = 0f;
            for(var i = 0; i < cnt; i++)
            {
                // Rows with no element count as height 0, and an empty list returns 0.
                var rowHeight = model.GetElement(i, true)?.Arranged.Height ?? 0f;
                maxRowHeight = Math.Max(maxRowHeight, rowHeight);
            }
            return maxRowHeight;
        }

        public static float CombinedHeightOfAllRows(this IListViewModel model, IGetRowLeading getLeading)
        {
            float tot = 0;
            var cnt = model.Count;
            for(var i = 0; i < cnt; i++)
            {
                var element = model.GetElement(i, true);
                if (element == null)
                {
                    // One missing element makes the whole total NaN rather than a partial sum.
                    return float.NaN;
                }
                var arranged = element.Arranged;
                tot += arranged.Height;
                float leading = float.NaN;
                if (getLeading != null)
                {
                    leading = getLeading.GetRowLeading(i);
                }
                // Missing or NaN leading counts as 1 per row; e.g. three rows of 20 with no
                // leading source total 63.
                leading = leading.ResolveNaN(1);
                tot += leading;
            }
            return tot;
        }
        
        public static int GetVersionNumber(this IListViewModel model)
        {
            var cellsWithUpdates = model.GetCellsWithUpdates();
            return cellsWithUpdates.Version;
        }

        public static void AccessoryButtonTapped(this IListViewModel model, IListItem item)
        {
            // Items not found in the list are ignored.
            var indexOfRowItemIsOn = model.IndexOf(item);
            if (indexOfRowItemIsOn != -1)
            {
                model.AccessoryButtonTapped(indexOfRowItemIsOn);
            }
        }
        public static void SelectItem(this IListViewModel model, IListItem item)
        {
            // The same lookup as above; an item that isn't listed selects nothing.
            var indexOfRowItemIsOn = model.IndexOf(item);
            if (indexOfRowItemIsOn != -1)
            {
                model.SelectItem(indexOfRowItemIsOn);
            }
        }

        public static IElement GetElement(this IListViewModel model, int listPosition)
        {
            var element = model[listPosition].GetElement(model, listPosition);
            // The element is reparented to the model on every lookup, so after this call its
            // parent is the list model.
            IElementAdditions.SetParent(element, model);
            return element;
        }

        public static IListViewScrollPosition GetNativeScrollPosition(this IListViewModel model)
        {
            // Null when the model has no native list element.
            var nativeList = model.GetNativeListElement(false);
            var nativeScrollPosition = nativeList?.GetNativeListOffset();
            return nativeScrollPosition;
        }

        public static void ScrollByDY(this IListViewModel model, float dy, bool animate, bool invalidate)
        {
            var nativeScrollPosition = model.GetNativeScrollPosition();
            if (nativeScrollPosition != null)
            {
                // The native position is moved by dy and then stored as the suggested scroll. When
                // there is no native list, nothing happens.
                nativeScrollPosition.ScrollBy(dy);
                model.SuggestedScroll = new ListViewScrollModel(nativeScrollPosition, animate);
                if (invalidate)
                {
                    model.Invalidate(InvalidationType.ScrollPosition);
                }
            }
        }

        public static int GetIndexOfRowContainingElement(this IListViewModel lvm, IElement containingElement)
        {
            var indexOfContainerRow = -1;
            if (containingElement != null)
            {
                // Only rows that already have elements are checked, in order, and the first row
                // whose element appears in the ancestor sequence wins. The result is -1 for a null
                // element or when nothing matches.
                var sequenceOfContainerAndAncestors = containingElement.ElementAncestors();
                var numRows = lvm.Count;
                for (var rowIndex = 0; rowIndex < numRows; rowIndex++)
                {
                    var listItem = lvm[rowIndex];
                    var rowElement = listItem.GetExistingElement();
                    if (rowElement != null && sequenceOfContainerAndAncestors.Contains(rowElement))
                    {
                        indexOfContainerRow = rowIndex;
                        break;
                    }
                }
            }
            return indexOfContainerRow;
        }

        public static void DeleteRowContainingElement(this IListViewModel lvm, IElement containingElement)
        {
            var indexOfContainerRow = lvm.GetIndexOfRowContainingElement(containingElement);
            if (indexOfContainerRow != -1)
            {
                // Nothing is deleted when no row contains the element.
                lvm.DeleteRow(indexOfContainerRow);
            }
        }
    }
}
