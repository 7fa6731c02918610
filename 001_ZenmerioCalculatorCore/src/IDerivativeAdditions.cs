/*
 * Extension that takes a partial derivative. With exactly one argument it first tries the plain
 * derivative. It falls back to the indexed partial derivative when that gives null or when there
 * are several arguments.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    internal static class IDerivativeAdditions
    {
        public static IWrapper PartialDerivative(this IDerivative differentiateMe, int argumentIndex,
            ListWrapper wrappedArgs)
        {
            IWrapper returnMe = null;
            if (wrappedArgs.Count == 1)
            {
                returnMe = differentiateMe.Derivative(wrappedArgs[0]);
            }

            if (returnMe == null)
            {
                returnMe = differentiateMe.PartialDerivativeInternal(argumentIndex, wrappedArgs);
            }

            return returnMe;
        }
    }
}
