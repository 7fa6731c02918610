using System;

using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Editor for one saved user equation. Saving, clearing, deletion and the pop notification all
    /// depend on the equation's GraphType.
    /// </summary>
    public class EquationContext : EditableExpressionContext, IScreenContext, ISave, IContext, IScreenMetadata, ILeftRightButtonListener, ITitle, IBookmark, IAd, ILeftButtonListener, IRightButtonListener
    {
        #region ctor
        public EquationContext(UserEquation equation)
        {
            this.Equation = equation;
        } 
        #endregion

        #region user equation
        public UserEquation Equation
        {
            get;
            private set;
        } 
        #endregion

        #region screen context type
        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.Equation;
        } 
        #endregion

        #region saving
        /// <summary>
        /// Saves every user equation of this equation's type, not only this one.
        /// </summary>
        public void SaveToDB()
        {
            var mode = this.Equation.GraphType;
            StaticUserExpressions.SaveUserEquationsOfType(mode);
        }
        #endregion

        #region ads
        public override bool CanHaveAd()
        {
            return true;
        }
        #endregion

        #region clear type overriding
        public override ClearCommands.ClearType GetClearType()
        {
            var type = this.Equation.GraphType;
            // Inequalities use the Constant clear type; every other mode clears all.
            var clear = type == EquationsTabMode.Inequality ? ClearCommands.ClearType.Constant : ClearCommands.ClearType.All;
            return clear;
        } 
        #endregion

        #region right button
        /// <summary>
        /// After clearing, this posts DidPopConstantContext whatever the equation's type. PopKey,
        /// by contrast, posts it only for the Constants type.
        /// </summary>
        public override void RightButtonPressed()
        {
            var command = new ClearCommand();
            command.ExecuteAndUpdate(this, null);
            var notificationCenter = NotificationCenter.DefaultCenter;
            notificationCenter.Post(NotificationKeys.DidPopConstantContext, this, null);
        }
        #endregion

        #region token expression
        public override TokenExpression GetOrCreateTokenExpression()
        {
            var equation = Equation;
            // Returns the equation's own expression rather than a copy, so edits in this context
            // change the stored equation directly.
            var result = equation.Expression;
            return result;
        }
        #endregion

        #region requirements
        public override Requirements LocalMetRequirements
        {
            get
            {
                var result = base.LocalMetRequirements;
                var equation = Equation;
                var numberOfVariables = equation.NVariables;
                // The one-variable requirement is added only when the count is exactly 1; zero or
                // several variables add nothing.
                if (numberOfVariables == 1)
                {
                    result.Add(RequirementKeys.OneVarableRequirementKey);
                }
                return result;
            }
        } 
        #endregion

        #region title
        public override TitleBarInfo GetTitleBarInfo()
        {
            var equation = Equation;
            var titles = equation.GetEditorContextTitles();
            return new TitleBarInfo(titles, "Clear+Save", null);
        } 
        #endregion

        #region element and drawing
        protected override IElement CreateElement()
        {
            var element = new EquationElement(this);
            return element;
        }

        /// <summary>
        /// Each change to the core posts ExpressionDidChange with this context as the sender and
        /// the equation as the data.
        /// </summary>
        protected override Action GetCoreCallback()
        {
            return () =>
            {
                var notificationCenter = NotificationCenter.DefaultCenter;
                var equation = Equation;
                notificationCenter.Post(NotificationKeys.ExpressionDidChange, this, equation);
            };
        }
        #endregion

        #region notifications
        public override NotificationKey PopKey
        {
            get
            {
                var mode = this.Equation.GraphType;
                switch (mode)
                {
                    case EquationsTabMode.Constants:
                        return NotificationKeys.DidPopConstantContext;
                    default:
                        return NotificationKeys.DidPopEquationContext;
                }
            }
        }
        #endregion

        public override DeletionStrategy GetDeletionStrategy()
        {
            var equation = Equation;
            var inequality = equation.GraphType == EquationsTabMode.Inequality;
            if (inequality)
            {
                return DeletionStrategies.Inequality;
            }
            return DeletionStrategies.Default;
        }

        public override ClearStrategy GetClearStrategy()
        {
            var equation = Equation;
            var inequality = equation.GraphType == EquationsTabMode.Inequality;
            if (inequality)
            {
                return ClearStrategies.Inequality;
            }
            return ClearStrategies.Default;
        }
    }
}
