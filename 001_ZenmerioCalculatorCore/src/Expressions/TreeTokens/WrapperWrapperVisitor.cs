/*
 * Identity base: any wrapper kind a subclass doesn't override maps to itself.
 */
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class WrapperWrapperVisitor : DefaultWrapperVisitor<IWrapper>
    {
        public override IWrapper DefaultVisit(IWrapper wrapper)
        {
            return wrapper;
        }
    }
}
