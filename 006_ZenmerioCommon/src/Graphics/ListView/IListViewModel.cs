/*
 * List view model that is both an element and a mutable list of IListItem rows, with selection,
 * post-arrange action, scrolling, separators, row height limits and native reload control; pending
 * row changes are applied through ApplyChanges, which by default clears them afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics.ListView
{
	public interface IListViewModel : IElement, IList<IListItem>, ISelectItem, IPostArrangeAction, IScrollableElement
	{
		IElement GetElement(int index, bool forceLayout);

		ListViewSeparatorModel SeparatorModel { get; set; }
		void SetIndexOfSelectedItemWithoutSideEffects(int index);
		void SetMaxCellHeight(LinearMeasure value);
		LinearMeasure MinimumRowHeight { get; set; }
		bool UseScrollElement { get; set; }

		ManagedListWithUpdates<IListItem> GetCellsWithUpdates();
		void ApplyChanges(bool clearPendingChangesAfterApplying = true);
		IListSelectionHandler TryGetSelectionHandler();
		bool AccessoryButtonTapped(int index);

		void NativeReload(bool forceFromScratch);

		void ForceReloadNextUpdate();

		float GetMinimumRowHeight(int iRow);

		ListViewScrollModel SuggestedScroll { set; }

		/// <summary>
		/// SuggestedScroll can only be written; passing true here empties the stored suggestion
		/// after reading, so it is used once.
		/// </summary>
		ListViewScrollModel GetSuggestedScroll(bool clearAfterGetting);

		void RecalculateCellLayouts();
		bool CanDeleteRow(int rowIndex);
		bool DeleteRow(int rowIndex);
	}
}
