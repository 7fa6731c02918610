using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	internal partial class HackishCalculatorTopLevelExpressionUIStateFactory
		: ExpressionUIStateFactory
	{
		/// <summary>
		/// Wraps states of types that need it in a single-element row; null and other states are
		/// returned as is.
		/// </summary>
		public static IExpressionUIState WrapIfNeeded(IExpressionUIState childState)
		{
			var output = childState;

			if (childState != null &&
				ExpressionUIStateTypeAdditions.ShouldWrap(childState.StateType))
			{
				output = ExpressionUIStateList.SingletonRow(childState);
			}

			return output;
		}

		public override IExpressionUIState FromToken(
			TreeTokens.ITreeToken token,
			IGetWindowModel window,
			bool editing = true,
			int? cursorLogicalIndexOverride = null,
			IExpressionUIState recycleMe = null)
		{
			recycleMe = WrapIfNeeded(UnwrappedFromToken(
				token,
				window,
				editing,
				cursorLogicalIndexOverride,
				recycleMe));
			return recycleMe;
		}
	}
}
