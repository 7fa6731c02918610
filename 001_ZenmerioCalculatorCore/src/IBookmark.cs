/*
 * Reports whether the object is a bookmark.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IBookmark
	{
		bool IsBookmark ();
	}
}
