/*
 * Base of the roundoff visitors. Lists are rebuilt element by element through this same visitor,
 * and other wrappers are returned unchanged; subclasses override the leaf kinds they round.
 */
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class NoRoundoffVisitor : WrapperWrapperVisitor
    {
        public override IWrapper Visit(ListWrapper wrapper)
        {
            // A new list is built even when no element changes.
            ListWrapper ret = new ListWrapper();
            foreach (IWrapper w in wrapper)
            {
                var newWrapper = w.Accept(this);
                ret.Add(newWrapper);
            }

            return ret;
        }

        public IWrapper Roundoff(IWrapper input)
        {
            return input.Accept(this);
        }
    }
}
