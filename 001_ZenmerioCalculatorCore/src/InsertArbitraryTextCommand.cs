using System;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core
{
    public class InsertArbitraryTextCommand
    {
        public InsertArbitraryTextCommand()
        {
        }
    }

    /// <summary>
    /// Provides a UserEquationUIStateFactory, which takes a User Equation and generates a list of AbstractExpressionUIStates to display it.
    /// </summary>
    class UserEquationUIStateFactory : ExpressionUIStateFactory<ExpressionUIStateList>
    {
        /// <summary>
        /// Constructor... we tie this to a specific UserEquation</summary>
        public UserEquationUIStateFactory(UserEquation expression)
        {
            Equation = expression;
        }

        /// <summary>
        /// The equation that this object generates a display for.</summary>
        public UserEquation Equation
        {
            get;
            set;
        }

        /// <summary>
        /// See ExpressionElementFactory.FromToken
        /// </summary>
        public override ExpressionUIStateList SpecificFromToken(Expressions.TreeTokens.ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, ExpressionUIStateList recycleMe = null)
        {
            if (recycleMe == null)
            {
                recycleMe = new ExpressionUIStateList();
            }

            var equation = Equation;
            // The prefix is never copyable. The suffix can be set by the user, so it is copyable.
            Func<AbstractExpressionUIState> funcX = () => TextExpressionUIStates.Constant(equation.GetExpressionDisplayPrefix(true, false), null, false);
            Func<AbstractExpressionUIState> funcY = () => TextExpressionUIStates.Constant(equation.GetExpressionDisplaySuffix(true, false), null, true); // the trailing is user settable and should be copyable


            var contentTE = equation.Expression;
            var factory = ExpressionUIStateFactories.Text;
            // The maker builds a new text state from the expression. The updater recycles the
            // existing state in place.
            Func<AbstractExpressionUIState> funcZmaker = () =>
             {
                 var te = factory.SpecificFromToken(contentTE, window);
                 return te;
             };
            Action<AbstractExpressionUIState> funcZupdater = (te) =>
            {
                factory.FromToken(contentTE, window, true, null, te);
            };


            // Slots 0, 1 and 2 set the display order as prefix, expression, then suffix. Reusing
            // these indices lets a recycled list be updated rather than rebuilt.
            recycleMe.CreateOrUpdateEntry(0, funcX);
            recycleMe.CreateOrUpdateEntry(1, funcZmaker, funcZupdater);
            recycleMe.CreateOrUpdateEntry(2, funcY);


            return recycleMe;
        }

    }
}
