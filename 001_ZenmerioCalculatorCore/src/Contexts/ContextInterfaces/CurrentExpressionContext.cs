using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

//The command, the context in which it is executed, and associated initiator, and associated action need to have a matching group of responses to what should happen in the tokenized expression when a command is executed in this context.
namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
    /// <summary>
    /// Base context for editing the current expression; subclasses choose the expression and may
    /// override how deletion and clearing act on it.
    /// </summary>
    public abstract class CurrentExpressionContext : CalculatorActionContext, ICurrentExpressionContext
    {
        public abstract TokenExpressionGenericPropertyStore GetCurrentExpression();

        /// <summary>
        /// The getDisplay argument is not used here; the default only notifies listeners of the
        /// current expression.
        /// </summary>
        public virtual void CurrentExpressionWasChanged(IGetDisplay<AbstractExpressionUIState> getDisplay)
        {
            TokenExpressionGenericPropertyStore prop = GetCurrentExpression();
            prop.Notify();
        }

        public virtual DeletionStrategy GetDeletionStrategy()
        {
            return DeletionStrategies.Default;
        }

        public virtual ClearStrategy GetClearStrategy()
        {
            return ClearStrategies.Default;
        }
    }
}
