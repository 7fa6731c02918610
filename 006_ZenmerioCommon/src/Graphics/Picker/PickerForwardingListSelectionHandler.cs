/*
 * Turns a list view's item selection into a picker call that carries this column's index and the
 * selected position as the row.
 */
using System;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.ListView;

namespace Zenmerio.Common.Graphics.Picker
{
	public class PickerForwardingListSelectionHandler : EmptyListSelectionHandler
	{
		public PickerForwardingListSelectionHandler(IPickerElement picker, int columnIndex)
		{
			PickerReference = new WeakReference<IPickerElement>(picker);
			ColumnIndex = columnIndex;
		}

		public WeakReference<IPickerElement> PickerReference { get; set; }
		public int ColumnIndex { get; set; }
		public override void SelectItem(IListItem selectedItem, int position, object data = null)
		{
			// The picker is held weakly, and the selection is dropped once it is gone.
			IPickerElement picker = PickerReference.TryGetTarget();
			if(picker != null)
			{
				int column = ColumnIndex;
				picker.PickerItemSelected(column, position);
			}
		}
	}
}
