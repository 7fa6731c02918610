/*
 * Base for contexts that edit a token expression with a cursor. On first access it builds the
 * current-expression property store, then pushes each change to the expression-with-keyboard
 * element. It moves the cursor through movers checked by a cursor legality tester. The store is
 * built from the initial expression, with its cursor placed by the Left mover, together with the
 * subclass's convert function and core callback. The expression, convert and callback overrides
 * are consulted only at that creation. The legality tester is fetched again on every cursor move.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;

using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

namespace Zenmerio.Calculator.Core.Contexts
{
	public abstract class GenericEditableExpressionContext : CurrentExpressionContext, IMoveLeftRightContext
	{
		protected GenericEditableExpressionContext(IGetWindowModel getStore)
			: base(getStore) { }
		public bool MoveCursor(TokenExpressionCursorMover mover, bool really)
		{
			var tester = GetCursorIndexLegalityTester();
			// really is passed through, notification is always on, and the mover's result is
			// returned.
			return mover.MoveCursor(this, really: really, tester: tester, notify: true);
		}
		public bool MoveHorizontal(double negativeIsLeft, bool big, bool really)
		{
			// A big move multiplies the delta by 5 before rounding, so -1 with big gives
			// RoundToInt(-5) = -5.
			var argument = DoubleAdditions.RoundToInt(big ? negativeIsLeft * 5 : negativeIsLeft);
			var mover = TokenExpressionCursorMovers.Delta(argument);
			return MoveCursor(mover, really);
		}
		public void NotifyExpressionChanges()
		{
			// Creates the store first if it does not exist yet.
			var expression = GetCurrentExpression();
			expression.Notify();
		}
		protected virtual Func<IExpressionUIState, TokenExpression, IExpressionUIState>
			GetCustomConvert()
		{
			return TokenExpressionGenericPropertyStores.__DefaultConvert(this);
		}
		protected virtual System.Action GetCoreCallback()
		{
			return ActionFactory.NoOp;
		}
        private TokenExpressionGenericPropertyStore _CurrentExpression { get; set; }

        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            // Built once; later calls return the same store.
            if (_CurrentExpression == null)
            {
                var initialExpression = GetInitialTokenExpression();
                var coreCallback = GetCoreCallback();
                var customConvert = GetCustomConvert();
                // Store changes are forwarded to CurrentExpressionWasChanged, so subclass
                // overrides of it apply.
                _CurrentExpression = TokenExpressionGenericPropertyStores.Create(state => {
                    CurrentExpressionWasChanged(state);
                }, customConvert, initialExpression, coreCallback);
            }
            return _CurrentExpression;
        }
		protected ExpressionWithKeyboardElement GetExpressionWithKeyboardElement()
		{
			return GetCacheElement() as ExpressionWithKeyboardElement;
		}
		public override void CurrentExpressionWasChanged(IGetDisplay<IExpressionUIState> getDisplay)
		{
			// With no element yet, the change is dropped, and the display state is read only when
			// there is an element.
			var element = GetExpressionWithKeyboardElement();
			if (element != null)
			{
				var state = getDisplay.GetDisplay();
				element.UpdateCurrentExpression(state);
			}
		}

		protected IUpdateKeyboard
			GetUpdateableKeyboardElement()
		{
			return GetCacheElement() as IUpdateKeyboard;
		}

		public virtual TokenExpression GetOrCreateTokenExpression()
		{
			// The default is a fresh empty expression on every call.
			return new TokenExpression();
		}
		public TokenExpression GetInitialTokenExpression()
		{
			var expression = GetOrCreateTokenExpression();
			SetInitialCursorPosition(expression);
			return expression;
		}

		internal virtual CursorIndexLegalityTester GetCursorIndexLegalityTester()
		{
			return CursorIndexLegalityTesters.Default;
		}

		public TokenExpressionCursorMover GetInitialCursorMover()
		{
			return TokenExpressionCursorMovers.Left;
		}

		public void UpdateCursorPosition(
			TokenExpression expression,
			TokenExpressionCursorMover mover)
		{
			var legalityTester = GetCursorIndexLegalityTester();
			// The mover places the cursor at a position the tester accepts.
			mover.MoveCursorToLegalPosition(expression, legalityTester);
		}

		public void SetInitialCursorPosition(TokenExpression expression)
		{
			var getCursorMover = GetInitialCursorMover();
			UpdateCursorPosition(expression, getCursorMover);
		}
	}
}
