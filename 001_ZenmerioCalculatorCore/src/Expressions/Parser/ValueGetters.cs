/*
 * Turns the text of ANTLR parse tree nodes into doubles, Complex values or the matching wrappers.
 * Doubles are read with the invariant culture, so "1.5" means one and a half whatever the device
 * locale. ParseRealOrComplex picks between the two by whether the text contains "i".
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    using System;
    using System.Globalization;
    using System.Numerics;

    using Antlr4.Runtime.Misc;
    using Antlr4.Runtime.Tree;

    using Zenmerio.Calculator.Core.Debugging;
    using Zenmerio.Calculator.Core.Expressions.Equations;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Common;

    using MathNet.Numerics;

    public static class ValueGetters
    {
        public static double ParseDoubleStringCouldThrowException(string text)
        {
            try
            {
                var returnMe = Convert.ToDouble(text, CultureInfo.InvariantCulture);
                return returnMe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static Complex ParseComplexNoExceptions(string text)
        {
            Complex complex = text.TryParse();
            return complex;
        }

        /// <summary>
        /// Only a FormatException is turned into a CalculatorParserException that names the
        /// offending text. Any other exception passes through unchanged.
        /// </summary>
        public static double ParseDouble(IParseTree context)
        {
            try
            {
                string text = context.GetText();
                double returnMe = ParseDoubleStringCouldThrowException(text);
                return returnMe;
            }
            catch (FormatException ex)
            {
                var text = context.GetText();
                throw new CalculatorParserException("Parser error parsing " + text, ex);
            }
        }

        public static Complex ParseComplex(IParseTree context)
        {
            string complexText = context.GetText();
            Complex newValue = ParseComplexNoExceptions(complexText);
            return newValue;
        }

        /// <summary>
        /// returns true if the number is ParseDouble-able
        /// </summary>
        public static bool CanParseReal(string text)
        {
            // Any "i" anywhere makes the text non-real. For example, "2.5" gives true and "3i" or
            // "2+4i" gives false.
            bool returnMe = text.IndexOf("i") == -1;
            return returnMe;
        }

        /// <summary>
        /// This function parses a double or complex wrapper
        /// </summary>
        public static Wrapper ParseRealOrComplex(IParseTree context)
        {
            // For example, "7.25" becomes a DoubleWrapper of 7.25, while "3+2i" contains "i" and
            // goes to the complex parser as a ComplexWrapper.
            string numberText = context.GetText();

            bool parseAsDouble = CanParseReal(numberText);
            if (parseAsDouble)
            {
                var newValue = ParseDoubleStringCouldThrowException(numberText);
                var returnMe = new DoubleWrapper(newValue);
                return returnMe;
            }
            else
            {
                Complex newValue = ParseComplexNoExceptions(numberText);
                var returnMe = new ComplexWrapper(newValue);
                return returnMe;
            }
        }
    }
}
