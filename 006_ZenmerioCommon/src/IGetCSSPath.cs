/*
 * Supplies a CSS path as a string.
 */
namespace Zenmerio.Common
{
    public interface IGetCSSPath
    {
        string GetCSSPath();
    }
}
