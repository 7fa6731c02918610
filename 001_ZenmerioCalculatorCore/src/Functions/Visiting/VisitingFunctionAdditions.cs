using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal static class VisitingFunctionAdditions
    {
        /// <summary>
        /// Sets the function's result to the error that it cannot take an input of this type.
        /// </summary>
        public static void WrongTypesError(this VisitingFunction function, IWrapper input)
        {
            function._SetError(ErrorMessages.WrongTypes(function, input));
        }

        /// <summary>
        /// The error that the function cannot take these two inputs together.
        /// </summary>
        public static void WrongTypesError(this VisitingFunction function, IWrapper first, IWrapper second)
        {
            function._SetError(ErrorMessages.WrongTypes(function, first, second));
        }
    }
}
