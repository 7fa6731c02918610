/*
 * Lets an editable expression context move the cursor, and lazily builds the store that holds its
 * current token expression. The first GetCurrentExpression call makes a token expression through
 * GetOrCreateTokenExpression, places its cursor with the initial mover and the legality tester,
 * and wraps it in a store whose change callback pushes the new display into the cached keyboard
 * element. Later cursor moves run against that store's value with the same tester, so initial
 * placement and later moves follow one set of legal positions. Subclasses can change the
 * expression, the tester and the core callback through the virtual members.
 */
using System;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts
{
    abstract partial class EditableExpressionContext
    {
        #region calculator states
        public EqualsRightParenKeyState RightParenKeyState
        {
            get;
            set;
        } 
        #endregion

        #region unit converter interface
        private UnitConverterContext _UnitConverterContext
        {
            get;
            set;
        }
        #endregion

        #region cursor interface
        /// <summary>
        /// Returns whatever the mover reports, passing true and the context's tester as its other
        /// arguments; it does not call NotifyExpressionChanges itself.
        /// </summary>
        public bool MoveCursor(TokenExpressionCursorMover mover)
        {
            var state = GetCurrentExpression();
            var expression = state.Value;
            var tester = GetCursorIndexLegalityTester();
            var result = mover.MoveCursor(expression, true, tester);
            return result;
        }

        public bool MoveCursorLeft()
        {
            var mover = TokenExpressionCursorMovers.Left;
            var result = MoveCursor(mover);
            return result;
        }

        public bool MoveCursorRight()
        {
            var mover = TokenExpressionCursorMovers.Right;
            var result = MoveCursor(mover);
            return result;
        }


        public void NotifyExpressionChanges()
        {
            var state = GetCurrentExpression();
            state.Notify();
        }

        
        #endregion

        #region current expression context
        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            if (_CurrentExpression == null)
            {
                var tokens = GetInitialTokenExpression();
                var core = GetCoreCallback();
                // The lambda routes every change the store reports to CurrentExpressionWasChanged,
                // which subclasses may override. The store is built only while the field is null
                // and is returned as is afterwards.
                _CurrentExpression = TokenExpressionGenericPropertyStores.Create(state => { this.CurrentExpressionWasChanged(state); }, GetCustomConvert(), tokens, core);
            }
            return _CurrentExpression;
        }

        public override void CurrentExpressionWasChanged(IGetDisplay<IExpressionUIState> getDisplay)
        {
            // When no element is cached, or the cached one is not an
            // ExpressionWithKeyboardElement, the change is dropped without building a display.
            var element = this.GetCacheElement() as ExpressionWithKeyboardElement;
            if (element != null)
            {
                var display = getDisplay.GetDisplay();
                element.UpdateCurrentExpression(display);
            }
        }


        /// <summary>
        /// The base version always returns a new TokenExpression; overrides can supply a different
        /// one.
        /// </summary>
        public virtual TokenExpression GetOrCreateTokenExpression()
        {
            var result = new TokenExpression();
            return result;
        }
        
        public TokenExpression GetInitialTokenExpression()
        {
            var result = this.GetOrCreateTokenExpression();
            this.SetInitialCursorPosition(result);
            return result;
        }
        
        /// <summary>
        /// No-op by default; the returned action is handed to the store factory when the current
        /// expression is first created.
        /// </summary>
        protected virtual Action GetCoreCallback()
        {
            return ActionFactory.NoOp;
        }

        private TokenExpressionGenericPropertyStore _CurrentExpression;

        #endregion
        #region moving ads down
        #endregion

        #region key programming interface
        public string ProgrammingString { get; set; }

        public ProgrammingType ProgrammingState { get; set; }

        public void UpdateEqualsRightParenKey(EqualsRightParenKeyState state)
        {
            // The state is stored even when no updatable element is cached, so RightParenKeyState
            // stays current for later reads.
            this.RightParenKeyState = state;
            var element = this.GetCacheElement() as IUpdateableKeyboardElement;
            if (element != null)
            {
                element.UpdateRightParenKey(state);
            }
        }

        #endregion
        #region action firing
        #endregion
        #region bookmarking
        #endregion

        #region cursor position helpers
        #region index lagality tester
        /// <summary>
        /// Used both for the initial cursor placement and for every MoveCursor call, so an override
        /// changes both.
        /// </summary>
        public virtual CursorIndexLegalityTester GetCursorIndexLegalityTester()
        {
            return CursorIndexLegalityTesters.Default;
        }
        #endregion

        #region initial mover
        public TokenExpressionCursorMover GetInitialCursorMover()
        {
            return TokenExpressionCursorMovers.Left;
        }
        #endregion

        /// <summary>
        /// Asks the mover to put the cursor of the given expression on a position that the
        /// context's tester accepts.
        /// </summary>
        public void UpdateCursorPosition(TokenExpression expression, TokenExpressionCursorMover mover)
        {
            var tester = this.GetCursorIndexLegalityTester();
            mover.MoveCursorToLegalPosition(expression, tester);
        }

        public void SetInitialCursorPosition(TokenExpression expression)
        {
            var mover = this.GetInitialCursorMover();
            this.UpdateCursorPosition(expression, mover);
        }
        #endregion
    }
}
