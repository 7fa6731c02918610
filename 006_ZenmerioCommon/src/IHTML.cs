/*
 * Supplies an HTML representation as a string.
 */
namespace Zenmerio.Common
{
    public interface IHTML
    {
        string GetHtml();
    }
}
