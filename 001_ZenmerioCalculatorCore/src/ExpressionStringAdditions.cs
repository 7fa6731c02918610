/*
 * String extensions for expression text. One builds the display form of a single term from a
 * coefficient string and a factor. The other decodes an encoded expression and evaluates it in a
 * window.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    internal static class ExpressionStringAdditions
    {
        /// <summary>
        /// Intended to format result terms from derivatives.
        /// </summary>
        public static string TermDisplayString(this string str,
            string factorString,
            bool showPlusSign = false,
            bool lossless = false,
            bool keepConstant1 = false)
        {
            // A zero coefficient drops the whole term, giving an empty string even when a plus
            // sign was requested.
            if (str.Equals("0"))
                return "";
            if (str.StartsWithInvariant("-"))
            {
                var rest = str.Substring(1);
                // The sign is peeled off and the rest is formatted recursively without a plus
                // sign, so "-3" with factor "x" gives "-3x" and "-1" gives "-x".
                return "-" + rest.TermDisplayString(factorString, false, lossless, keepConstant1);
            }

            string termString;
            if (str == "1")
            {
                if (factorString.Trim() == "")
                {
                    termString = "1";
                }
                else if (keepConstant1)
                {
                    termString = "1" + factorString;
                }
                else
                {
                    termString = factorString;
                }
            }
            else
            {
                termString = str + factorString;
            }

            var returnMe = (showPlusSign ? "+" : "") + termString;
            // Exponent signs are compacted: "2.5E+3" with factor "x" and a plus sign becomes
            // "+2.5E+3x", then "+2.5E3x".
            return returnMe.Replace("E+", "E");
        }

        public static IWrapper Evaluate(this string input, IGetWindowModel window,
            IWrapperFunction outputForm = null,
            ExceptionCatchingStrategy exceptionStrat = null)
        {
            var eStr = TokenExpression.Decode(input);

            return eStr.Evaluate(
                window,
                outputForm,
                null,
                exceptionStrat);
        }
    }
}
