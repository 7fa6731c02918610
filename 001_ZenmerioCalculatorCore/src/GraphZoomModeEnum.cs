/*
 * Which graph axes a zoom acts on: none, X, Y or both.
 */
namespace Zenmerio.Calculator.Core
{
	public enum GraphZoomModeEnum
	{
		None,
		X,
		Y,
		XAndY
	}
}
