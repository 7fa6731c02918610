/*
 * Decides for each expression state type whether its content should wrap: only Matrix does, the
 * other listed types do not, and any other value throws BreakingException.
 */
#region

using Zenmerio.Common.Debugging;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public static class ExpressionUIStateTypeAdditions
	{
		public static bool ShouldWrap(this ExpressionUIStateType stateType)
		{
			switch (stateType)
			{
				case ExpressionUIStateType.Matrix:
					return true;
				case ExpressionUIStateType.Text:
				case ExpressionUIStateType.Grid:
				case ExpressionUIStateType.Row:
				case ExpressionUIStateType.Column:
				case ExpressionUIStateType.Nailable:
				case ExpressionUIStateType.Nailed:
				case ExpressionUIStateType.Symbol:
				case ExpressionUIStateType.AdjustableNumber:
				case ExpressionUIStateType.List:
					return false;
				default:
					// Any enum value not listed lands here, so a new state type needs its own case
					// above.
					throw new BreakingException();
			}
		}
	}
}
