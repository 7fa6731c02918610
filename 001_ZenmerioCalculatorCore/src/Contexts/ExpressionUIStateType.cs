/*
 * Kinds of expression UI state: text, matrix or list.
 */
namespace Zenmerio.Calculator.Core.Contexts
{
	public enum ExpressionUIStateType
	{
		Text,
		Matrix,
		List
	}
}
