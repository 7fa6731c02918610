namespace Zenmerio.Common.Graphics.ListView
{
	/// <summary>
	/// Whether and how a list item shows as selected.
	/// </summary>
	public interface ISelectionInfo
	{
		bool CanSelect();
		bool ShouldUnselectOnNavigation();
		SelectionVisibility GetSelectionVisibility();
	}
}
