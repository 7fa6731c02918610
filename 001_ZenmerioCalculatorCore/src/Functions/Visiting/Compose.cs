/*
 * Chains two wrapper functions, so one input passes through the inner function and its output
 * through the outer one. Both must be set, through the two-argument constructor or the properties,
 * before ApplyWindowModel or F1 is called.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Compose : UnwrappingFunction
    {
        public Compose()
        {
        }
        public Compose(
            IWrapperFunction inner,
            IWrapperFunction outer
        ): this()
        {
            InnerFunction = inner;
            OuterFunction = outer;
        }

        public IWrapperFunction OuterFunction { get; set; }
        public IWrapperFunction InnerFunction { get; set; }
        public IWrapper Intermediate { get; set; }

        public override void ApplyWindowModel(IGetWindowModel model)
        {
            // Forwards the window model to both functions so settings such as angle mode reach
            // each of them.
            InnerFunction.ApplyWindowModel(model);
            OuterFunction.ApplyWindowModel(model);
        }

        public override IWrapper F1(IEvaluationParameter ignored, IWrapper x)
        {
            var inner = InnerFunction;
            var outer = OuterFunction;
            // The inner result, even an error wrapper, is handed straight to the outer function.
            var inter = inner.F1(ignored, x);
            return outer.F1(ignored, inter);
        }

        public override string FunctionName => "Compose";
        public override string GetParserName()
        {
            return "Compose";
        }

        public override int MinimumNumberOfArguments => 1;
    }
}
