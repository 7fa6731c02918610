using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts {
	public static class ExpressionUIStateTypeAdditions {

		// A simple pattern match, hard to *not* provide compiler warnings..
		// By making this only fail explicitly on matrix, we can add more types
		// later, without having to change the logic.
		public static bool ShouldWrap(this ExpressionUIStateType stateType) {
			switch (stateType) {
				case ExpressionUIStateType.Matrix:
					return true;
				case ExpressionUIStateType.Text:
				case ExpressionUIStateType.List:
					return false;
				default:
					throw new BreakingException();
			}
		}
	}
}
