namespace Zenmerio.Common.Graphics.Picker
{
	/// <summary>
	/// One scrolling column of a picker: a list whose selection is forwarded to its picker.
	/// </summary>
	public interface IPickerColumnElement : ListView.IListViewModel
	{
		int GetIndexOfSelectedItem();

		void SetPicker(IPickerElement picker);

		void SuggestScrollSelectionToCenter();
	}
}
