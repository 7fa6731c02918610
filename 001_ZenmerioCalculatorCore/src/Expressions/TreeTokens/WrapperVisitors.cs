/*
 * Factory for the wrapper visitors. Every call or property read builds a new instance, so each
 * caller gets its own visitor and any state it holds.
 */
using Antlr4.Runtime.Misc;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal static class WrapperVisitors
    {

        public static CanGetDisplayStringQuicklyWrapperVisitor CanGetDisplayStringQuickly()
        {
            return new CanGetDisplayStringQuicklyWrapperVisitor();
        }

        public static MatrixRoundoffVisitor MatrixRoundoff()
        {
            return new MatrixRoundoffVisitor();
        }

        /// <summary>
        /// Uses the parameterless constructor, so the variable name is null and only a variable
        /// whose name is also null differentiates to one.
        /// </summary>
        public static DerivativeVisitor Derivative => new DerivativeVisitor();

        /// <summary>
        /// The visitor keeps this parameter and passes it to every function it evaluates.
        /// </summary>
        public static UnevaluatedFunctionEvaluationVisitor Evaluation(
            IEvaluationParameter parameter)
        {
            return new UnevaluatedFunctionEvaluationVisitor(parameter);
        }

        public static FunctionFlatteningVisitor Flattening()
        {
            return new FunctionFlatteningVisitor();
        }

        public static ArgumentSortingVisitor ArgumentSorting()
        {
            return new ArgumentSortingVisitor();
        }

        public static NegationSimplifyVisitor NegationSimplify()
        {
            return new NegationSimplifyVisitor();
        }
    }
}
