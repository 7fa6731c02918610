/*
 * Tab bar tab layout: text left of the icon, or icon only.
 */
namespace Zenmerio.Calculator.Core
{
	public enum TabBarTabType
	{
		TextLeftOfIcon,
		IconOnly
	}
}
