/*
 * Distinguishes a toolbar back button from any other general button.
 */
namespace Zenmerio.Common.Graphics.Bars
{
	public enum ToolbarButtonModelType
	{
		Back,
		General
	}
}
