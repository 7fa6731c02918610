/*
 * A command on the current-expression context whose Execute and UndoImplementation both do
 * nothing, so running or undoing it leaves the context unchanged.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public class NoOpCommand : CommandBase<ICurrentExpressionContext>
    {
        public NoOpCommand() : base()
        {
        }

        protected override void Execute(ICurrentExpressionContext context, object data = null)
        {
            // Do nothing
        }

        public override void UndoImplementation(ICurrentExpressionContext context, object data = null)
        {
            // Do nothing
        }
    }
}
