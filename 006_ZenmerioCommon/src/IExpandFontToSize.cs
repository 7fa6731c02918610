/*
 * Reports the smallest suggested font size as a float.
 */
namespace Zenmerio.Common
{
    public interface IExpandFontToSize
    {
        float GetMinimumSuggestedFontSize();
    }
}
