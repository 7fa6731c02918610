/*
 * Left or right; the byte base keeps each value one byte.
 */
namespace Zenmerio.Calculator.Core.Commands
{
	public enum HorizontalDirection : byte
	{
		Left,
		Right
	}
}
