/*
 * Extension methods that lift a wrapper function's F1, F2 or F3 into a single function of the
 * evaluation parameter. The arguments of that function are themselves computed from the same
 * parameter.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Debugging;


namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    public static class INumericalFunctionAdditions
    {
        public static Func<IEvaluationParameter, IWrapper> FIndirect(this IWrapperFunction function, Func<IEvaluationParameter, IWrapper> xWrapper)
        {
            // F1 is read once here, so a later change to function.F1 doesn't affect the returned
            // delegate.
            Func<IEvaluationParameter, IWrapper, IWrapper> f = function.F1;
            // Example: for a parameter p, the result is F1(p, xWrapper(p)). xWrapper runs again on
            // each call.
            Func<IEvaluationParameter, IWrapper> fIndirect = (parameter) =>
            {
                IWrapper x = xWrapper(parameter);
                IWrapper ret = f(parameter, x);
                return ret;
            };
            return fIndirect;
        }

        public static Func<IEvaluationParameter, IWrapper> F2Indirect(this IWrapperFunction function, Func<IEvaluationParameter, IWrapper> xWrapper,
                                                                      Func<IEvaluationParameter, IWrapper> yWrapper)
        {
            Func<IEvaluationParameter, IWrapper, IWrapper, IWrapper> f = function.F2;
            // C# evaluates arguments left to right, so xWrapper runs before yWrapper, each with
            // the same parameter, and then F2 is called.
            Func<IEvaluationParameter, IWrapper> fIndirect = (parameter) => f(parameter, xWrapper(parameter), yWrapper(parameter));
            return fIndirect;
        }

        public static Func<IEvaluationParameter, IWrapper> F3Indirect(this IWrapperFunction function, Func<IEvaluationParameter, IWrapper> xWrapper,
                                                                      Func<IEvaluationParameter, IWrapper> yWrapper,
                                                                      Func<IEvaluationParameter, IWrapper> zWrapper)
        {
            Func<IEvaluationParameter, IWrapper, IWrapper, IWrapper, IWrapper> f = function.F3;
            // Likewise x, y and then z are computed in that order on each call, then passed with
            // the parameter to F3.
            Func<IEvaluationParameter, IWrapper> fIndirect = (parameter) => f(parameter, xWrapper(parameter), yWrapper(parameter), zWrapper(parameter));
            return fIndirect;
        }
    }
}
