using System;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core
{
    public static class UserEquations
    {
        internal static UserEquation Create(String name, String variableName, EquationsTabMode mode)
        {
            return Create(name, new List<String> { variableName }, mode);
        }

        /// <summary>
        /// Modes with an editable title get a TitledUserEquation.
        /// </summary>
        internal static UserEquation Create(String name, List<String> variableNames, EquationsTabMode mode)
        {
            UserEquation userEquation;
            if (mode.HasEditableTitle())
            {
                userEquation =  new TitledUserEquation(name, variableNames, mode);
            }
            else
            {
                userEquation =  new UserEquation(name, variableNames, mode);
            }

            return userEquation;
        }

        // Returns (probably) a clone of self but with the expression (and title) changed to the derivative
        // Our callers know about the mode (e.g., 1-variable mode) and so only call us whenever it makes sense
        // variableName specifies WRT what variable to differentiate
        internal static UserEquation Derivative(UserEquation differentiateMe, IGetWindowModel getStore, String variableName)
        {
            var displayName = differentiateMe.DefaultDisplayName + "'";
            var node = differentiateMe.Expression.Derivative(getStore, variableName, true);
            // Clone
            var variableNames = differentiateMe.VariableNames.ToList();
            var mode = differentiateMe.MyEquationsTabMode;
            var derivative = new UserEquation(displayName, variableNames, mode);
            derivative.Expression.BecomeClone(node, true, true);
            return derivative;
        }
    }
}
