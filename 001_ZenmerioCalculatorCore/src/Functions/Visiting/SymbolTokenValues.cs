/*
 * Maps a symbol name to its real value as a double wrapper: pi or π gives Math.PI, e gives Math.E,
 * and any other name throws.
 */
using Zenmerio.Common.Debugging;
using System;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    static class SymbolTokenValues
    {
        public static IWrapper ValueForSymbol(string symbol)
        {
            IWrapper result;
            // The name is lowercased first, so "PI", "Pi" and "E" match the same cases as their
            // lowercase forms.
            switch (symbol.ToLowerInvariant())
            {
                case "π":
                case "pi":
                    result = Wrappers.Double(Math.PI);
                    break;
                case "e":
                    result = Wrappers.Double(Math.E);
                    break;
                default:
                    throw new BreakingException();
            }
            return result;
        }
    }
}
