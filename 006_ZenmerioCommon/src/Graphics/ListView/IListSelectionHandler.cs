/*
 * Callbacks a list uses for item selection, accessory taps, and row deletion checks.
 */
namespace Zenmerio.Common.Graphics.ListView
{
	public interface IListSelectionHandler
	{
		void SelectItem(IListItem selectedItem, int position, object data = null);
		bool AccessoryButtonTapped(IListItem item, int position);
		bool CanDeleteRow(int rowIndex);
		bool DeleteRow(int rowIndex);
	}
}
