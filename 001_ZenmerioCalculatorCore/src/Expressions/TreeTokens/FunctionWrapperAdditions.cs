/*
 * Extension shortcuts that read the function or the argument list out of a FunctionWrapper's
 * UnevaluatedFunction payload, used by token layout and tree inspection.
 */
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    static class FunctionWrapperAdditions
    {

        public static IWrapperFunction GetPayloadFunction(this FunctionWrapper wrapper)
        {
            return wrapper.GetPayload().Function;
        }


        public static ListWrapper GetPayloadArguments(this FunctionWrapper wrapper)
        {
            return wrapper.GetPayload().Arguments;
        }
 
    }
}
