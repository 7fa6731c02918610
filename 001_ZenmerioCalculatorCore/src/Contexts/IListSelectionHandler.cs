using Zenmerio.Calculator.Core.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * Object which handles ListView item selection events.
	 */
	public interface IListSelectionHandler
	{
		/// <summary>
		/// position is the selected row's index; data is optional and defaults to null.
		/// </summary>
		void SelectItem (IListItem selectedItem, int position, object data=null);
	}
}
