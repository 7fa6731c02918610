/*
 * Handles only numbers written with an "E": such text is parsed as a real or complex number, and
 * any other text yields null. For example, "1E3" is parsed, while "12" gives null.
 */
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal class NumericalWrapperStrategyScientificNotationToDouble : NumericalWrapperStrategy
    {
        public NumericalWrapperStrategyScientificNotationToDouble()
        {
        }

        public override string GetEncoding()
        {
            return "ScientificNotationToDoubleOnly";
        }

        public override IWrapper Parse(string text)
        {
            bool shouldConvert = text.ContainsInvariant("E");
            if (!shouldConvert)
            {
                return null;
            }
            return text.ParseRealOrComplex();
        }
    }
}
