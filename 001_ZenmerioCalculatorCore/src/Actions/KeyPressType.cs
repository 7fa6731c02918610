/*
 * Tells a short key press from a long one.
 */
namespace Zenmerio.Calculator.Core.Actions
{
	public enum KeyPressType
	{
		ShortPress,
		LongPress
	}
}
