/*
 * Provides arithmetic and simplification on wrappers. Plus and Times build sum and product
 * function nodes through FunctionWrappers, while the remaining helpers each run one visitor over
 * the tree. Simplify chains three SingleSimplify passes, and each pass flattens functions, sorts
 * arguments, and then evaluates unevaluated functions, in that order.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    static class WrapperMath
    {

        public static IWrapper Plus(this IWrapper x, IWrapper y)
        {
            return FunctionWrappers.Sum(x, y);
        }



        public static IWrapper Times(this IWrapper x, IWrapper y)
        {
            return FunctionWrappers. Product(x, y);
        }


        public static IWrapper FlattenFunctions(this IWrapper x)
        {
            FunctionFlatteningVisitor visitor = WrapperVisitors.Flattening();
            return x.Accept(visitor);
        }

        public static IWrapper EvaluateUnevaluatedFunctions(this IWrapper x, IEvaluationParameter parameter= null  )
        {
            // A null parameter falls back to VariablePreserving evaluation.
            parameter = parameter ?? EvaluationParameters.VariablePreserving;
            UnevaluatedFunctionEvaluationVisitor visitor = WrapperVisitors.Evaluation(parameter);
            return x.Accept(visitor);
        }

        public static IWrapper SortArguments(this IWrapper wrapper)
        {
            ArgumentSortingVisitor visitor = WrapperVisitors.ArgumentSorting();
            return wrapper.Accept(visitor);
        }



        public static IWrapper SingleSimplify(this IWrapper wrapper)
        {
            return wrapper.FlattenFunctions().SortArguments().EvaluateUnevaluatedFunctions();
        }

        public static IWrapper Simplify(this IWrapper wrapper)
        {
            // Runs a fixed three passes with no convergence check, each pass taking the previous
            // pass's result.
            return wrapper.SingleSimplify().SingleSimplify().SingleSimplify() ;
        }


    }
}
