/*
 * Inserts the stored TokenExpression into the current expression at the cursor and then notifies
 * listeners. The expression goes in as the result of CloneWithParens for the given context. Undo
 * is handled by snapshot, and a call with really set to false only reports success without
 * changing anything.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Common.Commands;
    using Zenmerio.Common.Contexts;

    public class InsertUnitConverterResultCommand : CommandBase<ICurrentExpressionContext>
    {
        public InsertUnitConverterResultCommand(TokenExpression group)
        {
            this.TokenExpression = group;
        }

        public TokenExpression TokenExpression { get; set; }

        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            if (!really)
            {
                return true;
            }
            var expression = context.GetCurrentExpression().Value;

            expression.InsertTokenAtCursorPosition(this.TokenExpression.CloneWithParens(context));

            context.GetCurrentExpression().Notify();
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
