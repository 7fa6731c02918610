namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Common;
    using Zenmerio.Common.Commands;
    using Zenmerio.Common.Contexts;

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
        public override bool DoExecute(CalculatorContext context, object data, bool really)
        {
            if (!really)
            {
                return true;
            }
            context.GetCurrentExpression().Notify();
            context.History.HistoryStore.Notify();
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
