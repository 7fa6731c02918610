using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics.ListView
{
	/// <summary>
	/// Restores a list position as a row index plus the offset within that row.
	/// </summary>
	public interface IListViewScrollPosition : IGenericScrollPosition
	{
		/// <summary>
		/// See IGenericScrollPosition for an explanation as to how this can be used. Reads real values from native code.
		/// </summary>
		int GetYOffsetForListView(INativeListElement listView);

		/// <summary>
		/// Proportion of the screen height where the row sits.
		/// </summary>
		float GetScreenProportion();
		int GetRowIndexForModel(IListViewModel model);
		float GetPositionWithinRow();

		/// <summary>
		/// Returns numbers like -15 when the top of the row has scrolled upwards above the top of the screen.
		/// </summary>
		/// <returns>The off set from row top.</returns>
		/// <param name="listView">The native list view to read from</param>
		int GetYOffsetFromRowTop(INativeListElement listView);

		/// <summary>
		/// Shifts the stored position by delta.
		/// </summary>
		void ScrollBy(float delta);

		/// <summary>
		/// True when the position is at the bottom of the list.
		/// </summary>
		bool IsBottom();
	}
}
