/*
 * Maps operator symbols to precedence levels that depend on an operator's role: infix operator,
 * argument of an infix operator, prefix operator, or argument of a prefix operator. The argument
 * levels can sit above the operator's own level, depending on which side the argument is on. Any
 * operator symbol that is not recognised throws an exception instead of getting a default level.
 */
using System;
using System.Numerics;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using CalcExprP = Zenmerio.Calculator.Core.Expressions.Parser;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using CalculatorFunctionVisiting = Zenmerio.Calculator.Core.Functions.Visiting;


namespace Zenmerio.Calculator.Core
{
    public static class OperatorPrecedences
    {
        public static OperatorPrecedence InfixSelf(string operatorName)
        {
            return InfixFirst(operatorName);    
        }

        private static OperatorPrecedence InfixFirst(string operatorName)
        {
            // Both spellings of the comma get no precedence. All other infix operators map to
            // their usual levels.
            switch (operatorName)
            {
                case ",":
                case ", ":
                    return OperatorPrecedence.None;
                case "+":
                case "-":
                    return OperatorPrecedence.PlusMinus;
                case "*":
                case "/":
                    return OperatorPrecedence.TimesDivide;
                case "^":
                    return OperatorPrecedence.Power;
                default:
                    throw new Exception(string.Format("Unknown operator name {0}", operatorName));
            }
        }

        private static OperatorPrecedence InfixNotFirst(string operatorName)
        {
            // Compared with the first-argument mapping, "-" rises from PlusMinus to TimesDivide
            // and "/" rises from TimesDivide to Power. "+", "*" and "^" keep their levels.
            switch (operatorName)
            {
                case ",":
                case ", ":
                    return OperatorPrecedence.None;
                case "+":
                    return OperatorPrecedence.PlusMinus;
                case "-":
                case "*":
                    return OperatorPrecedence.TimesDivide;
                case "/":
                case "^":
                    return OperatorPrecedence.Power;
                default:
                    throw new Exception(string.Format("Unknown operator name {0}", operatorName));
            }
        }

        public static OperatorPrecedence PrefixSelf(string operatorName)
        {
            //we don't declare unary plus
            if (operatorName == "-")
            {
                // Unary minus sits at TimesDivide when looked at as an operator. Any other prefix
                // symbol gets None here instead of throwing.
                return OperatorPrecedence.TimesDivide;
            }
            else
            {
                return OperatorPrecedence.None;
            }
        }

        public static OperatorPrecedence InfixArgument(string operatorName, bool isFirstArgument)
        {
            OperatorPrecedence result;
            if (isFirstArgument)
            {
                result = InfixFirst(operatorName);
                if (operatorName == "^")
                {
                    // The left operand of "^" gets the enum value right after Power. "^" then uses
                    // the higher level on its left, while the right operand stays at Power.
                    result++;
                }
            }
            else
            {
                return InfixNotFirst(operatorName);
            }
            return result;
        }

        public static OperatorPrecedence Prefix(string operatorName)
        {
            //we don't declare unary plus
            if (operatorName == "-")
            {
                // Unary minus is the only prefix accepted here. Any other symbol throws, unlike
                // PrefixSelf.
                return OperatorPrecedence.Negate;
            }
            throw new Exception(string.Format("Unknown operator name {0}", operatorName));
        }
    }
}
