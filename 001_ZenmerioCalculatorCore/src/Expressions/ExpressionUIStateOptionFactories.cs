/*
 * Shared option factories, plus a selector that picks the history input layout from the window's
 * HistoryFormat setting. Math gives the text-or-nailed options and Linear gives the top-level
 * layout. Any other value also falls back to text-or-nailed.
 */
using System;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	static class ExpressionUIStateOptionFactories
	{
		public static ExpressionUIStateOptionFactory CalculatorHistoryInput(
			IGetWindowModel window
		)
		{
			var format = window.GetSettingsViaWM().HistoryFormat;
			switch (format)
			{
				case CalculatorExpressionFormat.Math:
					return TextOrNailed;
				case CalculatorExpressionFormat.Linear:
					return CalculatorTopLevel;
			}
			return TextOrNailed; //Should be unreachable.
		}

		public static ExpressionUIStateOptionFactory Text { get; } = new TextExpressionUIStateOptionFactory();
		public static ExpressionUIStateOptionFactory TextOrNailed { get; } = new TextOrNailedExpressionUIStateOptionFactory();
		public static ExpressionUIStateOptionFactory CalculatorTopLevel { get; } = new CalculatorTopLevelExpressionUIStateOptionFactory();
	}
}
