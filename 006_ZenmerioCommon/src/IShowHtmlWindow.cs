/*
 * Shows HTML content in a window with a title.
 */
namespace Zenmerio.Common
{
    public interface IShowHtmlWindow
    {
        void ShowHtmlWindow(string html, string title);
    }
}
