/*
 * Builds unevaluated function-call wrappers from a function and its arguments. Every builder goes
 * through FromFunctionAndArgs, which packs the arguments into a list wrapper. The named helpers
 * fix the function, and sometimes a constant argument, for common operations. The composition
 * helpers either merge two calls into one Compose call or evaluate a call directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    internal static class FunctionWrappers
    {
        public static FunctionWrapper FromFunctionAndArgs(IWrapperFunction function, params IWrapper[] args)
        {
            // The arguments keep their order inside the list wrapper, and that order is the order
            // of the function's parameters.
            var lw = ListWrappers.FromArgs(args);
            return new FunctionWrapper(new UnevaluatedFunction(function, lw));
        }

        public static FunctionWrapper FromFunctionAndArgsList(IWrapperFunction function, List<IWrapper> args)
        {
            return FromFunctionAndArgs(function, args.ToArray());
        }

        public static FunctionWrapper NaturalLog(IWrapper inner)
        {
            return FromFunctionAndArgs(FunctionLookups.Ln(), inner);
        }

        public static FunctionWrapper Log10(IWrapper inner)
        {
            return FromFunctionAndArgs(FunctionLookups.Log10(), inner);
        }

        public static FunctionWrapper Square(IWrapper inner)
        {
            // Squaring is expressed as Power with the integer exponent 2, not as a separate
            // function.
            return FromFunctionAndArgs(FunctionLookups.Power(), inner, Wrappers.BigInteger(2));
        }

        public static FunctionWrapper SquareRoot(IWrapper inner)
        {
            return FromFunctionAndArgs(FunctionLookups.Sqrt(), inner);
        }

        public static FunctionWrapper FromFunctionAndArgsEnum(IWrapperFunction function,
             IEnumerable<IWrapper> args)
        {
            return FromFunctionAndArgs(function, args.ToArray());
        }

        public static FunctionWrapper Sum(IWrapper x, IWrapper y)
        {
            return FromFunctionAndArgs(new Functions.Visiting.Plus(), x, y);
        }

        public static FunctionWrapper Product(IWrapper x, IWrapper y)
        {
            return FromFunctionAndArgs(new Functions.Visiting.Times(), x, y);
        }

        public static IWrapper Divide(IWrapper x, IWrapper y)
        {
            return FromFunctionAndArgs(new Functions.Visiting.Divide(), x, y);
        }

        public static IWrapper Inverse(IWrapper x)
        {
            // The inverse is built as 1 / x, so it takes Divide's behaviour, including when x is
            // zero.
            return Divide(Wrappers.One, x);
        }

        public static IWrapper Minus(IWrapper x, IWrapper y)
        {
            return FromFunctionAndArgs(new Functions.Visiting.Minus(), x, y);
        }

        public static IWrapper Negate(IWrapper x)
        {
            return FromFunctionAndArgs(new Functions.Visiting.Negation(), x);
        }

        public static IWrapper Power(IWrapper x, IWrapper y)
        {
            return FromFunctionAndArgs(new Functions.Visiting.Power(), x, y);
        }

        public static FunctionWrapper ComposedFunctions(FunctionWrapper outer, FunctionWrapper inner)
        {
            // Compose receives the inner function first and then the outer one. The new call
            // reuses the inner call's arguments. Example: outer sin(u) and inner ln(x) give one
            // call of the composed function on x.
            var function = new Functions.Visiting.Compose(inner.GetPayload().Function, outer.GetPayload().Function);
            var args = inner.GetPayload();
            return new FunctionWrapper(new UnevaluatedFunction(function, args.Arguments));
        }

        /// <summary>
        /// If both are functions, compose them; if only outer is a function,
        /// evaluate it; otherwise return outer.
        /// </summary>
        public static IWrapper ComposedTreatConstantsAsFunctions(IWrapper outer, IWrapper inner)
        {
            if (outer is FunctionWrapper outerFunc)
            {
                if (inner is FunctionWrapper innerFunc)
                {
                    return ComposedFunctions(outerFunc, innerFunc);
                }
                else
                {
                    //outer is a function and inner is a wrapper,
                    //simply evaluate
                    return outerFunc.GetPayload().Value(EvaluationParameters.NonChecking());
                }
            }
            // When outer is not a function call it is returned unchanged, whatever inner is.
            return outer;
        }
    }
}
