/*
 * Supplies help content as an HTML string.
 */
namespace Zenmerio.Common
{
    public interface IGetHelpHtml
    {
        string GetHelpHtml();
    }
}
