/*
 * Reports whether the object is a bookmark.
 */
namespace Zenmerio.Common
{
    public interface IBookmark
    {
        bool IsBookmark();
    }
}
