/*
 * Contract for elements that report accessibility info, with an optional try-hard flag.
 */
namespace Zenmerio.Common.Graphics
{
	public interface IGetAccessibility
	{
		AccessibilityInfo GetAccessibilityInfo(bool tryHard = false);
	}
}
