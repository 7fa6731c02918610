/*
 * Inserts each token of a passed TokenExpression at the cursor of the context's current
 * expression, then notifies listeners once. The base class is told to undo it by snapshot.
 */
using System.Linq;
using Newtonsoft.Json;
using Zenmerio.Common;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class InsertTokenExpressionCommand : CommandBase<CalculatorContext>
    {
        public InsertTokenExpressionCommand() : base() { }

        /// <summary>
        /// When really is false, it reports success at once without touching the context. Data that
        /// isn't a TokenExpression is ignored and still counts as success.
        /// </summary>
        public override bool DoExecute(CalculatorContext context, object data, bool really)
        {
            if (!really)
            {
                return true;
            }
            TokenExpression tokenExpression = data as TokenExpression;
            if(tokenExpression != null)
            {
                TokenExpressionGenericPropertyStore exp = context.GetCurrentExpression();
                foreach (ITreeToken token in tokenExpression.Select(t => t.Clone()))
                {
                    exp.Value.InsertTokenAtCursorPosition(token);
                }
                // Notify runs once after all insertions, not once per token.
                exp.Notify();
            }
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
