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

		/// <summary>
		/// Tries a grid, falls back to text (also when the grid attempt throws, as for a plain
		/// vector), then to the error state; never null. The cursor override is used only for the
		/// text fallback.
		/// </summary>
		public static IExpressionUIState UnwrappedFromToken(
			TreeTokens.ITreeToken token,
			IGetWindowModel window,
			bool editing = true,
			int? cursorLogicalIndexOverride = null,
			IExpressionUIState recycleMe = null)
		{
			IExpressionUIState ret = null;
			if (token != null)
			{
				try
				{
					ret = ExpressionUIStateFactories.Matrix.FromToken(token as TreeTokens.TokenExpression, window, editing);
				}
				catch (System.Exception)
				{
					ret = null;
				}
				try
				{
					if (ret == null)
					{
						ret = ExpressionUIStateFactories.Text.FromToken(token, window, editing, cursorLogicalIndexOverride, recycleMe);
					}
				}
				catch (System.Exception)
				{
					// We combine with "No Expression Error" error case.
				}
			}
			if (ret == null)
			{
				ret = ExpressionUIStateFactories.NoExpressionErrorFactory.FromToken(token, window, false);
			}
			return ret;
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
