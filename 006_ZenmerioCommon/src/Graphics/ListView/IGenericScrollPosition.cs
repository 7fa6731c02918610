namespace Zenmerio.Common.Graphics.ListView
{
	/// <summary>
	/// A saved scroll position that may not be ready to apply yet, for example before layout.
	/// </summary>
	public interface IGenericScrollPosition
	{
		/// <summary>
		/// Return true iff this scroll position is ready to be applied.
		/// </summary>
		bool ReadyToScroll();
	}
}
