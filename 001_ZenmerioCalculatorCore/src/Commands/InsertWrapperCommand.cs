/*
 * Inserts the expression held by an IWrapper, passed in as command data, at the cursor of the
 * current expression. Data that is not a wrapper is ignored, yet the command still reports
 * success. Undo uses a snapshot.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
    internal class InsertWrapperCommand : CommandBase<ICurrentExpressionContext>
    {
        public InsertWrapperCommand()
        {
        }
        
        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            if (really)
            {
                if (data is IWrapper wrapper)
                {
                    var expressionStore = context.GetCurrentExpression();

                    var expression = expressionStore.Value;

                    // The wrapper is converted with OperatorPrecedence.None as its surrounding
                    // precedence. The result then goes through CloneWithParens with the context
                    // before insertion.
                    var insert = wrapper.ToTokenExpression(OperatorPrecedence.None);

                    expression.InsertTokenAtCursorPosition(insert.CloneWithParens(context));

                    expressionStore.Notify();
                }
            }

            // Returns true for trial runs and for non-wrapper data alike.
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
