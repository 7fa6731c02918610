/*
 * Extension that reads an attribute owner's output form as a wrapper function; the as-cast yields
 * null when the form is null or of another type.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core
{
    public static class CalculatorAttributeAdditions
    {
        internal static IWrapperFunction GetOutputFormAsFunction(this IAttributeCollection attributeOwner)
        {
            return attributeOwner.OutputForm as IWrapperFunction;
        }
    }
}
