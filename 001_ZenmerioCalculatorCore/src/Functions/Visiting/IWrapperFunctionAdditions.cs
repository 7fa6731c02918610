/*
 * Extension helpers for IWrapperFunction. Three of them turn a function and argument-producing
 * delegates into one delegate of the evaluation parameter. The returned delegate evaluates each
 * argument delegate against the same parameter and passes the results to F1, F2 or F3. The others
 * evaluate a function directly on a Complex value, or on a params array.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal static class IWrapperFunctionAdditions
    {
        public static Func<IEvaluationParameter, IWrapper> FIndirect(this IWrapperFunction function, Func<IEvaluationParameter, IWrapper> xWrapper)
        {
            // The F1 method group is bound to a delegate once, when FIndirect is called, so each
            // later call only evaluates xWrapper and then invokes it.
            Func<IEvaluationParameter, IWrapper, IWrapper> f = function.F1;
            return parameter =>
            {
                var x = xWrapper(parameter);
                return f(parameter, x);
            };
        }

        public static Func<IEvaluationParameter, IWrapper> F2Indirect(this IWrapperFunction function, Func<IEvaluationParameter, IWrapper> xWrapper, Func<IEvaluationParameter, IWrapper> yWrapper)
        {
            Func<IEvaluationParameter, IWrapper, IWrapper, IWrapper> f = function.F2;
            // The argument delegates run left to right, x before y, on every call. Nothing is
            // cached between calls.
            return parameter => f(parameter, xWrapper(parameter), yWrapper(parameter));
        }

        public static Func<IEvaluationParameter, IWrapper> F3Indirect(this IWrapperFunction function, Func<IEvaluationParameter, IWrapper> xWrapper, Func<IEvaluationParameter, IWrapper> yWrapper, Func<IEvaluationParameter, IWrapper> zWrapper)
        {
            Func<IEvaluationParameter, IWrapper, IWrapper, IWrapper, IWrapper> f = function.F3;
            return parameter => f(parameter, xWrapper(parameter), yWrapper(parameter), zWrapper(parameter));
        }

        public static System.Numerics.Complex ComplexOutput(this IWrapperFunction f, System.Numerics.Complex z)
        {
            // The parameter is obtained from GetOrCreate and disposed at the end of the using
            // block, so it must not outlive this call.
            using (VariableFreeEvaluationParameter parameter = VariableFreeEvaluationParameter.GetOrCreate())
            {
                // The result is read through ComplexPayload, whatever kind of wrapper F1 returned.
                return f.F1(parameter, new ComplexWrapper(z)).ComplexPayload;
            }
        }

        public static IWrapper FList(this IWrapperFunction function, IEvaluationParameter parameter, params IWrapper[] arguments)
        {
            // The array is turned into a List so the call below reaches the List-based FList,
            // which dispatches on the argument count.
            var list = arguments.ToList();
            return function.FList(parameter, list);
        }
    }
}
