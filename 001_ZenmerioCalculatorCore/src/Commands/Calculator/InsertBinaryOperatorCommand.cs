/*
 * Inserts a binary operator token at the cursor. When the calculator expression is empty and the
 * last history answer has no error, that answer is first inserted as an "ans" token, so the
 * operator has a left operand. DidInsertAns records whether that happened, so UndoImplementation
 * knows whether to remove one token or two.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using System.Linq;

    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Common.Commands;
    using Zenmerio.Common.Contexts;

    public class InsertBinaryOperatorCommand : CommandBase<ICurrentExpressionContext>
    {
        public InsertBinaryOperatorCommand(ITreeToken insertionToken)
        {
            this.InsertionToken = insertionToken;
        }

        private ITreeToken InsertionToken { get; set; }

        private bool DidInsertAns { get; set; }

        /// <summary>
        /// Resets DidInsertAns on every call. It then inserts ans only for a CalculatorContext that
        /// has history, an empty expression and an error-free last answer. For example, after 2+3
        /// gives 5, pressing × on an empty line yields ans×.
        /// </summary>
        public void InsertAns(ICurrentExpressionContext context)
        {
            var expression = context.GetCurrentExpression().Value;

            var calcContext = context as CalculatorContext;
            this.DidInsertAns = false;

            if (calcContext != null)
            {
                var historyStore = calcContext.History.HistoryStore.Value;
                if (historyStore.Any() && expression.IsEmpty)
                {
                    IWrapper ansWrapper = historyStore.Last().Answer;
                    bool containsError = ansWrapper.ContainsError();
                    if (!containsError)
                    {
                        expression.InsertTokenAtCursorPosition(ansWrapper.CloneWithNewName("ans"));
                        this.DidInsertAns = true;
                    }
                }
            }
        }

        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            // A call with really set to false only reports that the command can run and changes
            // nothing.
            if (!really)
            {
                return true;
            }
            this.InsertAns(context);

            var expression = context.GetCurrentExpression().Value;

            // Cloning gives each insertion its own token, so the InsertionToken held by this
            // command is never itself placed in an expression.
            expression.InsertTokenAtCursorPosition(this.InsertionToken.Clone());

            context.GetCurrentExpression().Notify();
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }

        public void UndoImplementation(ICurrentExpressionContext context, object data = null)
        {
            var expression = context.GetCurrentExpression();
            // Removes the operator first and then, if ans was added, the token before it. This
            // relies on the cursor still sitting right after the inserted operator.
            expression.Value.RemoveTokenAtCursorPosition();

            if (this.DidInsertAns)
            {
                expression.Value.RemoveTokenAtCursorPosition(); // remove the ans too
                this.DidInsertAns = false;
            }
        }
    }
}
