/*
 * Screen size class: phone, small tablet or big tablet.
 */
namespace Zenmerio.Calculator.Core
{
	public enum ScreenType
	{
		Phone,
		SmallTablet,
		BigTablet
	}
}
