/*
 * Extension methods that work on any IPickerElement and connect it to its columns.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.Picker
{
	public static class IPickerElementAdditions
	{
		public static void RegisterSelfWithColumns(this IPickerElement picker)
		{
			foreach(IPickerColumnElement column in picker.GetColumns())
			{
				column.SetPicker(picker);
			}
		}

		public static void UpdateColumns(this IPickerElement picker, List<PickerColumnUpdateInfo> columns, bool invalidate)
		{
			// Entry i of the list updates column i, so the picker needs at least as many columns
			// as entries. Each column update skips invalidation, and the whole picker is
			// invalidated at most once at the end.
			int n = columns.Count;
			for(int i = 0; i < n; i++)
			{
				picker.UpdateColumn(i, columns[i], false);
			}
			if(invalidate)
			{
				picker.InvalidateTree(ElementChildTypes.All, InvalidationType.FrameBackgroundDrawScrollListCells);
			}
		}
	}
}
