/*
 * Holds a function paired with its argument list, kept as data until Value is called. Value hands
 * the arguments to the function's FList, which dispatches on how many arguments there are. Cloning
 * copies the argument list but shares the function instance.
 */
using System.Linq;

using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Functions
{
    public class UnevaluatedFunction
    {
        public IWrapperFunction Function { get; set; }
        public ListWrapper Arguments { get; set; }

        public UnevaluatedFunction(IWrapperFunction function, ListWrapper arguments)
        {
            Function = function;
            Arguments = arguments;
        }

        public override string ToString()
        {
            // The arguments are copied into an object array so the debug helper can format each of
            // them.
            object[] arguments = Arguments.ToArray<IWrapper>();
            string argumentString = CommonDebug.CombineDebugString(arguments);
            return CommonDebug.CombineDebugString("UnevaluatedFunction ", Function?.GetParserName(), argumentString);
        }

        public IWrapper Value(IEvaluationParameter parameter)
        {
            // ToList builds a new List, so FList receives a copy of the argument sequence and not
            // the ListWrapper itself.
            return Function.FList(parameter, Arguments.ToList<IWrapper>());
        }

        public UnevaluatedFunction CloneUnevaluatedFunction()
        {
            // Only the arguments are cloned. If the clone is not a ListWrapper, the cast leaves
            // the new instance with null Arguments.
            var arguments = Arguments.CloneIWrapper() as ListWrapper;
            return new UnevaluatedFunction(Function, arguments);
        }
    }

    internal static class UnevaluatedFunctions
    {
        public static UnevaluatedFunction FromFunctionAndArguments(IWrapperFunction function, params IWrapper[] arguments)
        {
            // The params array is packed into a ListWrapper, so each call gives one
            // UnevaluatedFunction with exactly these arguments in order.
            ListWrapper list = ListWrappers.FromArgs(arguments);
            return new UnevaluatedFunction(function, list);
        }
    }
}
