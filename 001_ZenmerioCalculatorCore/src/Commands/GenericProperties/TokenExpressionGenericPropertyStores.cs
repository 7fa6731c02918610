/*
 * Builds token expression stores whose display is a calculator top-level UI state made from the
 * expression and a window model, with the previous output passed in for recycling. The Default
 * overloads use that converter, and the plain-Action Create wraps its action to ignore the display
 * argument. The main Create sets the core notify action, replaces a null display notifier with a
 * logging no-op, and stores an initial expression.
 */
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using System;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands.GenericProperties
{
	public static class TokenExpressionGenericPropertyStores
	{
		public static Func<IExpressionUIState, TokenExpression, IExpressionUIState>
			__DefaultConvert( IGetWindowModel window )
		{
			// The lambda captures window, so every store built from it converts against that
			// window model.
			return (_cacheOutput, te) =>
				ExpressionUIStateFactories.CalculatorTopLevel.FromToken(
					te,
					window,
					true,
					recycleMe: _cacheOutput
				);
		}

		public static TokenExpressionGenericPropertyStore Create(
			Action notifyDisplay,
			Func<IExpressionUIState, TokenExpression, IExpressionUIState> customConvert,
			TokenExpression initialValue = null,
			Action notifyCore = null
		)
		{ return Create(_ => notifyDisplay(), customConvert, initialValue, notifyCore); }

		public static TokenExpressionGenericPropertyStore Default( Action notifyDisplay, IGetWindowModel window )
		{
			var convert = __DefaultConvert( window );
			return Create( notifyDisplay, convert );
		}
		public static TokenExpressionGenericPropertyStore Default( Action<IGetDisplay<IExpressionUIState>> notify, IGetWindowModel window )
		{
			var convert = __DefaultConvert( window );
			return Create( notify, convert );
		}

		public static TokenExpressionGenericPropertyStore Create(
			Action<IGetDisplay<IExpressionUIState>> notifyDisplay,
			Func<IExpressionUIState, TokenExpression, IExpressionUIState> customConvert,
			TokenExpression initialValue = null,
			Action notifyCore = null
		)
		{
			var store = new TokenExpressionGenericPropertyStore(
				customConvert
			)
			{
				NotifyCoreAction = notifyCore
			};
			store.NotifyDisplay = notifyDisplay ?? (_ => ActionFactory.LoggingNoOp());
			// A null initial value becomes a new empty TokenExpression, so the store always starts
			// holding an expression.
			var initial = initialValue ?? new TokenExpression ( );
			store.Set(initial);
			return store;
		}
	}
}
