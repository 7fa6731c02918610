/*
 * Rebuilds each function wrapper from the bottom up. Every argument is visited first, so nested
 * calls are rebuilt before their parent. When the function allows it, the rebuilt arguments are
 * then put in the standard sort order.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    /// <summary>
    /// A class for sorting the arguments of wrappers in a cannonical way.
    /// </summary>
    internal class ArgumentSortingVisitor : WrapperWrapperVisitor
    {
        public override IWrapper Visit(FunctionWrapper wrapper)
        {
            ListWrapper argumentList = new ListWrapper();
            foreach(var arg in wrapper.GetPayloadArguments())
            {
                IWrapper sortedArg = arg.Accept(this);
                argumentList.Add(sortedArg);
            }
            var function = wrapper.GetPayloadFunction();
            // Sorting runs only after all arguments have been visited, so nested arguments are
            // already in order when their sort keys are taken. A function whose CanSortArguments
            // is false keeps its arguments in written order.
            if(function.CanSortArguments) argumentList.GetPayload().Sort(x => IWrapperAdditions.StandardSortOrder(x));
            return Wrappers.Function(function, argumentList);
        }
    }
}
