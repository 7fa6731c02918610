/*
 * Inserts a list of tokens, passed as the command data, into the current expression at the cursor.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class InsertTokenEnumerableCommand : CommandBase<ICurrentExpressionContext>
    {
        public InsertTokenEnumerableCommand() { }

        /// <summary>
        /// Fails even on a dry run unless data is an enumerable of tree tokens, as when
        /// HandleAction is called without data.
        /// </summary>
        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            bool result = false;
            if (data is IEnumerable<ITreeToken> list)
            {
                if (really)
                {
                    var expressionToken = context.GetCurrentExpression();
                    // Each token is cloned and inserted in turn; listeners are notified once,
                    // after the last insert.
                    foreach (var token in list.Select(t => t.Clone()))
                    {
                        expressionToken.Value.InsertTokenAtCursorPosition(token);
                    }
                    expressionToken.Notify();
                }
                result = true;
            }
            return result;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
