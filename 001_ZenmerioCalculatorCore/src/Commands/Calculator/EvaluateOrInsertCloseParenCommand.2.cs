/*
 * Handles the key that either closes a parenthesis or evaluates. An empty expression is ignored.
 * An expression with an unmatched open parenthesis gets a close-paren token at the cursor.
 * Otherwise, in a CalculatorContext, the expression is evaluated, stored with its answer in the
 * display history, and replaced by a fresh empty expression.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Calculator.Core.Contexts.Calculator;
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Common.Maths.DisplayStrings;
    using Zenmerio.Common.Notifications;

    internal partial class EvaluateOrInsertCloseParenCommand
    {

        protected override void Execute(ICurrentExpressionContext context, object data = null)
        {
            TokenExpression expression = context.GetCurrentExpression().Value;

            if (expression.IsEmpty)
            {
                // Returns before the final Notify, so pressing the key on an empty expression
                // raises no change notification.
                return;
            }

            // Typing exactly "666/0" and pressing the key turns on developer options, and "6666/0"
            // posts a "StressTest" notification. Neither has an open parenthesis, so both still go
            // on to be evaluated below.
            if (expression.DisplayStringFoo == "666/0")
            {
                Settings.S.DeveloperOptionsEnabled = true;
            }

            if (expression.DisplayStringFoo == "6666/0")
            {
                NotificationCenter.DefaultCenter.Post("StressTest", this, null);
            }


            if (expression.HasUnmatchedOpenParen())
            {
                expression.InsertTokenAtCursorPosition(CalculatorTokenFactory.CreateCloseParenToken());
            }
            else
            {
                if (context is CalculatorContext)
                {
                    var mc = (CalculatorContext)context;

                    IWrapper answer = expression.Evaluate(); // leave reals alone, this class has checks and displays the error wrapper

                    DisplayHistoryContext history = mc.History;
                    var historyStore = history.HistoryStore;
                    var historyEntry = new CalculatorHistoryEntry(expression, answer);



                    historyStore.Add(historyEntry); // I want this to be in the history regardless of ComplexResultsAllowed
                    int maxSize = CalculatorEnvironment.MaxDisplayHistorySize;

                    // Works out how far the history is over its limit. For example, with a maximum
                    // of 50 and 51 entries after the Add, numberExtra is 1 and RemoveFirst drops
                    // one entry. Zero or a negative value drops nothing.
                    int numberExtra = historyStore.Value.Count - maxSize;
                    if (numberExtra > 0)
                    {
                        historyStore.RemoveFirst(numberExtra);
                    }

                    historyStore.Notify();

                    // mc is the same object as context, so the Notify at the end fires for this
                    // new empty expression rather than the evaluated one.
                    mc.GetCurrentExpression().Value = new TokenExpression();
                }
            }


            // Runs after either branch, and also when the context is not a CalculatorContext and
            // nothing changed.
            context.GetCurrentExpression().Notify();
        }

        public override void UndoImplementation(ICurrentExpressionContext context, object data = null)
        {
            // do nothing
        }
    }
}
