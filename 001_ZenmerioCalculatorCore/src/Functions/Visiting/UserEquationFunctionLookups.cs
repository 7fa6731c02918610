/*
 * Maps between the user-equation function kinds and the name prefixes that select them, and builds
 * the matching function object for an equation name. A parsed name such as "sumf" is split into a
 * prefix that picks the kind and a remainder that names the equation package; each builder returns
 * null when no package has that name.
 */
using System;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal static class UserEquationFunctionLookups {
        /// <summary>
        /// Plain has the empty prefix; an enum value without a case throws.
        /// </summary>
        public static string PrefixForUserEquationFunctionType(UserEquationFunctionType type) {
            switch (type) {
            case UserEquationFunctionType.Plain:
                return "";
            case UserEquationFunctionType.Summation:
                return "sum";
            case UserEquationFunctionType.RiemannSum:
                return "riemann";
            case UserEquationFunctionType.Trapezoid:
                return "trapezoid";
            case UserEquationFunctionType.Simpson:
                return "simpson";
            default:
                throw new BreakingException();
            }
        }

        public static UserExpressionFunction FromName(string expressionName) {
            UserExpressionFunction ret = null;
            UserExpressionInvokablePackage package = UserExpressionInvokablePackages.PackageNamed(expressionName);
            if (package != null) {
                ret = new UserExpressionFunction(package);
            }
            return ret;
        }

        /// <summary>
        /// Each branch delegates to that kind's own FromName, so a missing package yields null here
        /// too.
        /// </summary>
        public static GenericUserExpressionFunction GenericUserEquationFunction(string equationName, UserEquationFunctionType type) {
            switch (type) {
            case UserEquationFunctionType.Plain:
                return FromName(equationName);
            case UserEquationFunctionType.Summation:
                return UserEquationSummationFunction.FromName(equationName);
            case UserEquationFunctionType.RiemannSum:
                return UserEquationRiemannSum.FromName(equationName);
            case UserEquationFunctionType.Trapezoid:
                return UserEquationTrapezoidSum.FromName(equationName);
            case UserEquationFunctionType.Simpson:
                return UserEquationSimpsonSum.FromName(equationName);
            default:
                throw new BreakingException();
            }
        }

        /// <summary>
        /// Kinds are tried in the order Enum.GetValues returns them, and the first prefix that
        /// matches wins. Plain is skipped in the loop because its empty prefix would match every
        /// name. Example: "sumf" drops "sum" and looks up "f" as a summation; a name that starts
        /// with a prefix is never tried as a plain name, so "sumx" with no "x" package returns
        /// null.
        /// </summary>
        public static GenericUserExpressionFunction GenericUserEquationFunctionNamed(string lowercaseFunctionName) {
            foreach (UserEquationFunctionType type in Enum.GetValues(typeof(UserEquationFunctionType))) {
                var prefix = PrefixForUserEquationFunctionType(type);
                if (prefix != "") {
                    if (lowercaseFunctionName.StartsWithInvariant(prefix)) {
                        return GenericUserEquationFunction(lowercaseFunctionName.Substring(prefix.Length), type);
                    }
                }
            }

            return FromName(lowercaseFunctionName);
        }

    }

}
