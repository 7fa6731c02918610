using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal static class VisitingFunctionAdditions
    {
        /// <summary>
        /// Sets the function's result to the error that it cannot take an input of this type.
        /// </summary>
        public static void WrongTypesError(VisitingFunction function, IWrapper input)
        {
            function._SetError(ErrorMessages.WrongTypes(function, input));
        }
    }
}
