/*
 * Kind of expression tree node, exposed as IExpressionUIState.StateType.
 */
namespace Zenmerio.Common.Graphics.Expressions
{
	public enum ExpressionUIStateType
	{
		AdjustableNumber,
		Text,
		Grid,
		Row,
		Column,
		Matrix,
		Nailable,
		Nailed,
		Symbol,
		List
	}
}
