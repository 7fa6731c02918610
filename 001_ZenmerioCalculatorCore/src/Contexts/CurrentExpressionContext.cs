using System.Diagnostics.CodeAnalysis;

using DrawingPoint = System.Drawing.Point;
using DrawingRectangle = System.Drawing.Rectangle;

using Zenmerio.Common;
using Zenmerio.Common.Actions;

using Zenmerio.Common.Graphics;

using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;

using Zenmerio.Common.Graphics.Expressions;


using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Base for contexts that edit one current expression; subclasses decide where that expression
    /// comes from, and it may be null when nothing is selected.
    /// </summary>
    public abstract class CurrentExpressionContext :
        CalculatorActionContext, IGetCurrentExpression,
        IGetClearStrategy,
        IClosableCurrentExpressionContext,
        Zenmerio.Calculator.Core.Contexts.ContextInterfaces.ICurrentExpressionContext

    {
        #region Constructors
        protected CurrentExpressionContext(IGetWindowModel getStore)
            : base(getStore)
        {
        }
        #endregion

        #region Public methods
        public abstract TokenExpressionGenericPropertyStore GetCurrentExpression();

        /// <summary>
        /// Copy is always offered; paste also needs a current expression; taking a picture is never
        /// offered here.
        /// </summary>
        public override bool CanPerform(EditAction action)
        {
            switch (action)
            {
                case EditAction.Copy:
                    return true;
                case EditAction.Paste:
                    return CanPaste();
                case EditAction.TakePicture:
                    return false;
                default:
                    return false;
            }
        }

        public void Close()
        {
            this.Pop(false);
        }

        public override string CopyText()
        {
            var current = GetCurrentExpression();
            if (current == null)
            {
                return string.Empty;
            }
            ICopyText display = current.GetDisplay();
            return display.CopyText();
        }

        /// <summary>
        /// Notifies the current store even when its value is unchanged, so a change in function
        /// such as color still redraws.
        /// </summary>
        public virtual void CurrentExpressionWasChanged(IGetDisplay<IExpressionUIState> getDisplay)
        {
            //This method is invoked in some places in which the current expression's value does not change
            //but its function - in particular, its color - does change. We want to redraw
            //the screen in this situation
            var store = GetCurrentExpression();
            store.Notify();
        }

        public virtual DeletionStrategy GetDeletionStrategy()
        {
            return DeletionStrategies.Default;
        }

        public virtual ClearStrategy GetClearStrategy()
        {
            return ClearStrategies.Default;
        }

        /// <summary>
        /// Paste needs both clipboard content the paste manager accepts and a non-null current
        /// expression; either missing returns false.
        /// </summary>
        public bool CanPaste()
        {
            bool result = GetActionManager().GetPasteActionManager().CanPaste();

            if (result)
            {
                //don't allow paste if current expression is null!
                //Any place where current expression is null, we should just disallow the
                //UI gesture that calls this. Right now this only happens in zero browse
                if (GetCurrentExpression() == null)
                {
                    result = false;
                }
            }

            return result;
        }
        #endregion

        #region Undoing
        public override IContextState GetUndoState()
        {
            // The snapshot holds the current expression's value, so this assumes a current
            // expression exists when undo state is taken.
            return CurrentExpressionContextModels.Create(GetCurrentExpression().Value, true);
        }
        
        /// <summary>
        /// Returns false and changes nothing when the state is not a CurrentExpressionContextModel.
        /// </summary>
        public override bool UpdateFromUndoState(IContextState state)
        {
            bool result = false;
            var castState = state as CurrentExpressionContextModel;
            if (ReturningNullCheck(castState))
            {
                TokenExpressionGenericPropertyStore store = GetCurrentExpression();
                var state2 = castState.CurrentExpression;
                // Copies the saved expression into the existing value in place, so holders of this
                // store see the restored content.
                store.Value.BecomeClone(state2, false, true);
                //We cannot use ForceUpdate here because updating will effect the current expression context itself,
                //so if we re-add the same command, we go into an infinite loop!
                store.Notify();
                result = true;
            }
            return result;
        }
        
        protected override bool IsUndoAware()
        {
            return true;
        }
        #endregion
    }
}
