/*
 * Accessor for objects that can return an expression node state.
 */
namespace Zenmerio.Common.Graphics.Expressions
{
	public interface IGetExpressionUIState
	{
		IExpressionUIState GetExpressionUIState();
	}
}
