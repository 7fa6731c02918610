/*
 * Keeps an ordered list of token expression stores and an integer index that names the active one,
 * and makes horizontal field moves by shifting that index. GetCurrentExpression yields null when
 * the index is out of range. The move methods pass through ChangeActiveFieldBy to the subclass's
 * ChangeActiveFieldTo. ClearAll clears and notifies each store, and UI change notifications are
 * forwarded to the OnCurrentExpressionChange callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics;

using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Expressions;

using Zenmerio.Calculator.Core.Commands.GenericProperties;

using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// This kind of CalculatorActionContext has a list of expressions, and a currently active
    /// expression, which it maintains.
    /// </summary>
    abstract partial class ExpressionListOwningContext :
        CurrentExpressionContext,
        IClearAllActionContext,
        IMoveFieldHorizontallyCurrentExpressionContext
    {

        #region Contructors
        protected ExpressionListOwningContext(IGetWindowModel getStore)
            : base(getStore)
        {
        }
        #endregion

        #region Current expression
        /// <summary>
        /// Not range-checked when set; an out-of-range value only makes GetCurrentExpression return
        /// null.
        /// </summary>
        public int CurrentExpressionIndex { get; set; }

        /// <summary>
        /// Set by the owner before any change arrives through CurrentExpressionWasChanged.
        /// </summary>
        public Action<TextExpressionUIState> OnCurrentExpressionChange { get; set; }

        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            int index = CurrentExpressionIndex;
            var expressions = Expressions;

            // Index 3 with three expressions gives null, and so does -1.
            return ((index < expressions.Count) && (index >= 0)) ? expressions[index] : null;
        }
        #endregion

        #region CurrentExpressionContextDelegate
        /// <summary>
        /// The callback is invoked without a null check, so it must be set before any change
        /// arrives. A state that is not a TextExpressionUIState is passed on as null.
        /// </summary>
        public void CurrentExpressionWasChanged(IExpressionUIState newState)
        {
            OnCurrentExpressionChange(newState as TextExpressionUIState);
        }
        #endregion

        #region Clearing stuff out
        public virtual void ClearAll()
        {
            // Each store's value is cleared and then notified so its display redraws; the list
            // keeps its length.
            foreach(var expressionProperty in Expressions)
            {
               expressionProperty.Value.Clear();
               expressionProperty.Notify();
            }
        }
        #endregion

        #region Implementation of IMoveFieldHorizontallyCurrentExpressionState
        public abstract void ChangeActiveFieldTo(int index, bool really, bool updateUI);

        /// <summary>
        /// Reports whether the requested index differs from the start, not whether
        /// ChangeActiveFieldTo actually moved. Delta 0 gives false, while -1 from index 0 gives
        /// true even though the target is -1.
        /// </summary>
        public virtual bool ChangeActiveFieldBy(int delta, bool really, bool update)
        {
            int start = CurrentExpressionIndex;
            int end = start + delta;
            ChangeActiveFieldTo(end, really, update);
            return end != start;
        }

        public bool MoveFieldHorizontal(int negativeIsLeft, bool really)
        {
            // really also serves as the update flag, so a dry run does not redraw.
            return ChangeActiveFieldBy(negativeIsLeft, really, really);
        }

        public bool MoveFieldLeft()
        {
            return MoveFieldHorizontal(-1, true);
        }

        public bool MoveFieldRight()
        {
            return MoveFieldHorizontal(1, true);
        }
        #endregion

        #region Expressions property
        public List<TokenExpressionGenericPropertyStore> Expressions
        {
            get
            {
                // The getter never returns null: a null list, whether initial or assigned through
                // the setter, is replaced by a new empty one on the next read.
                if (_Expressions == null)
                {
                    _Expressions = new List<TokenExpressionGenericPropertyStore>();
                }
                return this._Expressions;
            }
            set
            {
                this._Expressions = value;
            }
        }
        private List<TokenExpressionGenericPropertyStore> _Expressions = null;
        #endregion
    }
}
