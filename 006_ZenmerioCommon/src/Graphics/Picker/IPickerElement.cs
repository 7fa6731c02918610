using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.Picker
{
	/// <summary>
	/// A picker of one or more scrolling columns; a row chosen in a column comes back through
	/// PickerItemSelected.
	/// </summary>
	public interface IPickerElement : IElement
	{
		List<IPickerColumnElement> GetColumns();

		void PickerItemSelected(int column, int row);

		void UpdateColumn(int iColumn, PickerColumnUpdateInfo replacementColumn, bool invalidate);
	}
}
