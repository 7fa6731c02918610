/*
 * Either builds a new picker column or refreshes an existing one from a PickerColumnUpdateInfo. It
 * then decides how much changed and writes that decision back into info.UpdateType for the
 * caller's invalidation.
 */
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics.Picker
{
    public static class PickerColumnElements
    {
		public static IPickerColumnElement CreateOrUpdate(PickerColumnUpdateInfo info, int iColumn, IPickerElement picker, IPickerColumnElement recycleMe)
		{
			List<IElement> elements = info.Elements;
	        int selectedIndex = info.SelectedIndex;
	        ListViewUpdateType updateType = info.UpdateType;
			{
				IPickerColumnElement column;
				if(recycleMe == null)
				{
					// A new column gets a handler that reports selections for iColumn, no parent,
					// and a black separator of width 3. It is always marked Created.
					var handler = new PickerForwardingListSelectionHandler(picker, iColumn);

					column = new PickerColumnElement(null, elements, handler);
					column.SeparatorModel = new ListView.ListViewSeparatorModel
					(
						System.Drawing.Color.Black, 3
					);
					updateType = ListViewUpdateType.Created;
				}
				else
				{
					IPickerColumnElement recycled = recycleMe;
					column = recycled;
					// The comparisons depend on the enum's order. A requested update of All or
					// higher, with elements supplied, rebuilds the items and is reported as All.
					if(elements != null && updateType >= ListViewUpdateType.All)
					{
						recycled.Clear();
						foreach(IElement element in elements)
						{
							recycled.Add(ListItems.Concrete(element));
						}
						updateType = ListViewUpdateType.All;
					}
					else if(updateType >= ListViewUpdateType.None)
					{
						// A selectedIndex of -2 never produces Selection. For example, asking for
						// 3 when 1 is selected gives Selection, and asking for 1 gives None.
						updateType = selectedIndex != -2 && selectedIndex != recycled.GetIndexOfSelectedItem() ? 
							ListViewUpdateType.Selection : 
							ListViewUpdateType.None;
			        }
			    }
			    // The index is applied without side effects in every path; the UpdateType decides
			    // what gets invalidated.
			    column.SetIndexOfSelectedItemWithoutSideEffects(selectedIndex);
			    // A picker's column also centres when created or refilled (the picker's own rule).
			    if(updateType.ShouldScrollToCenter() || Zenmerio.Calculator.Core.ListView.ListViewUpdateStatics.ShouldScrollToCenter(updateType)) 
			    {
			        column.SuggestScrollSelectionToCenter();
			    }
				info.UpdateType = updateType;
		        return column;
			}
        }
	}
}
