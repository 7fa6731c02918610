/*
 * Supplies an accessibility label, with a flag asking for extra effort.
 */
namespace Zenmerio.Common
{
    public interface IGetAccessibilityLabel
    {
        string GetAccessibilityLabel(bool tryHard);
    }
}
