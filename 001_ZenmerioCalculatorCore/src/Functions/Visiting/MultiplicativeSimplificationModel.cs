/*
 * Simplification model for multiplication. Its local step delegates to the negation-simplifying
 * visitor, which returns the rewritten wrapper together with a count of negations.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class MultiplicativeSimplificationModel : SimplificationModel
    {
        public MultiplicativeSimplificationModel(bool inverting)
            : base(inverting) { }
        public override string Name => "*";

        public override (IWrapper Wrapper, int NegationCount) LocalSimplify(IWrapper simplifyMe)
        {
            return simplifyMe.Accept(WrapperVisitors.NegationSimplify());
        }
    }
}
