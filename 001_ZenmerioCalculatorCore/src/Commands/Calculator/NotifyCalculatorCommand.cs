namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Common;

    /// <summary>
    /// This is useful when an outside object changes a token expression value, and the token expression asynchronously needs
    /// to notify the calculator display that the value has changed.  It is an extreme hack.
    /// </summary>
    internal class NotifyCalculatorCommand : CommandBase<CalculatorContext>
    {
        public NotifyCalculatorCommand() : base()
        {
        }

        /// <summary>
        /// Only pushes change notifications for the expression and the history, without changing
        /// any value, so Undo does nothing.
        /// </summary>
        protected override void Execute(CalculatorContext context, object data = null)
        {
            context.GetCurrentExpression().Notify();
            context.History.HistoryStore.Notify();
        }

        public override void UndoImplementation(CalculatorContext context, object data = null)
        {
        }
    }
}
