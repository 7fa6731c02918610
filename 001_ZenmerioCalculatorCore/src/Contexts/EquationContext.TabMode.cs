/*
 * Adds tab-mode-specific behaviour to the equation screen context: the equation's
 * MyEquationsTabMode picks which user equations are saved, which clear type the clear command
 * uses, and which notification is raised when the context is popped. SaveToDB, GetClearType and
 * PopKey all read Equation, so it has to be set before any of them runs.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

using Zenmerio.Calculator.Core.Commands.Calculator;
using ClearCommands = Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands;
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
    partial class EquationContext
    {
        #region user equation
        /// <summary>
        /// Can only be assigned within EquationContext; the members below read its
        /// MyEquationsTabMode.
        /// </summary>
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
        public void SaveToDB()
        {
            var mode = this.Equation.MyEquationsTabMode;
            // Only equations of the current tab mode are written, together with the window model.
            GetExpressionStore().SaveUserEquationsOfType(mode, GetWindowModel());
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
            var type = this.Equation.MyEquationsTabMode;
            // For example, Inequalities gives Constant, while every other mode, MyConstants
            // included, gives All.
            var clear = type == EquationsTabModes.Inequalities ? ClearCommands.ClearType.Constant : ClearCommands.ClearType.All;
            return clear;
        } 

        #endregion
        #region right button
        #endregion
        #region token expression
        #endregion
        #region requirements
        #endregion
        #region title

        #endregion
        #region element and drawing
        #endregion

        #region notifications
        public override NotificationKey PopKey
        {
            get
            {
                var mode = this.Equation.MyEquationsTabMode;
                switch (mode)
                {
                    // The when guard compares with ==, so the match is by equality rather than by
                    // a constant pattern; MyConstants pops as a constant context and every other
                    // mode pops as an equation context.
                    case var constants when constants == EquationsTabModes.MyConstants:
                        return NotificationKey.DidPopConstantContext;
                    default:
                        return NotificationKey.DidPopEquationContext;
                }
            }
        }

        #endregion
    }
}
