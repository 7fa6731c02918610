using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native list that builds its rows from its list model and can update them piecemeal.
	/// </summary>
	public interface INativeScrollListElement : INativeListElement
	{
		/// <summary>
		/// The model version the rows were last built from.
		/// </summary>
		int VersionNumber { get; set; }

		void RemoveTopNRows(int n);

		void RemoveAllRows();

		void AddCell(IListViewModel model, int index, float width);

		/// <summary>
		/// Builds every row; returns whether it did so now rather than later.
		/// </summary>
		bool CreateChildren(bool canDelay);
	}
}
