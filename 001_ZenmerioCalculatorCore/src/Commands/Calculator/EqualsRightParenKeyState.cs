/*
 * States of the equals/right-paren key, passed to UpdateEqualsRightParenKey and
 * UpdateRightParenKey.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public enum EqualsRightParenKeyState
	{
		RightParen,
		Equals,
		Smiley
	}
}
