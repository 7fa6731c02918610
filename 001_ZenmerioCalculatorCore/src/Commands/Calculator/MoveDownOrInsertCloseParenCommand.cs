/*
 * Either closes a parenthesis or moves on. With an unmatched open paren it inserts a close paren
 * at the cursor; otherwise it advances the active field by one in contexts that own an expression
 * list.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class MoveDownOrInsertCloseParenCommand : CommandBase<ICurrentExpressionContext>
    {
        public MoveDownOrInsertCloseParenCommand() { }

        /// <summary>
        /// Always returns true, even when the context owns no expression list and nothing changes;
        /// a dry run does not check which branch would apply.
        /// </summary>
        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            if (really)
            {
                TokenExpression expression =
                    context.GetCurrentExpression().Value;
                if (expression.HasUnmatchedOpenParen())
                {
                    expression.InsertTokenAtCursorPosition(CalculatorTokens.CreateCloseParenToken());
                    context.GetCurrentExpression().Notify();
                }
                else
                {
                    (context as ExpressionListOwningContext)?.ChangeActiveFieldBy(1, true, true);
                }
            }
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
