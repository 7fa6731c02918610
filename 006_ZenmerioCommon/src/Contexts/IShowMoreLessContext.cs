namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// Some screens can switch between a more condensed view and a more expanded view
	/// </summary>
	public interface IShowMoreLessContext : IContext
	{
		/// <summary>
		/// Hide or show extra UI components (appropriate type may vary by screen)
		/// </summary>
		/// <param name="more">If true, then show more; if false, show less</param>
		/// <returns>True iff this screen changed anything</returns>
		bool ShowMore(bool more);
	}
}
