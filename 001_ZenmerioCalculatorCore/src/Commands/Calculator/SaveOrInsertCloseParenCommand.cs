/*
 * Closes a parenthesis or finishes editing. With an unmatched open paren it inserts a close paren
 * at the cursor; otherwise it records the expression in the global recents and closes the context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class SaveOrInsertCloseParenCommand : CommandBase<IClosableCurrentExpressionContext>
    {
        public SaveOrInsertCloseParenCommand() { }

        /// <summary>
        /// Always returns true; a dry run neither inserts nor closes.
        /// </summary>
        public override bool DoExecute(IClosableCurrentExpressionContext context, object data, bool really)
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
                    TokenExpression currentExpression = context.GetCurrentExpression().Value;

                    // Recents are updated from the expression before the context is closed.
                    GlobalCalculatorSettings.G.UpdateRecents(currentExpression, true);
                    context.Close();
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
