/*
 * Extensions that put the previous answer, named "ans", at the start of the current expression.
 * PreEvaluationAnsHack looks at the leading tokens to decide whether an expression that begins
 * with an operator gets it.
 */
using Zenmerio.Common;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common.Actions;
using System.Linq;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Contexts {
  internal static class CalculatorContextAdditions {

    /// <summary>
    /// Does nothing for a null context, an empty history or an answer containing an error. When
    /// onlyIfEmpty is set, the current tokens must also be empty. The last answer is cloned under
    /// the name "ans" and inserted at index 0.
    /// </summary>
    public static void InsertAns(this CalculatorContext calcContext, bool onlyIfEmpty) {
      if (calcContext != null) {
        var tokens = calcContext.GetCurrentExpression().Value;
        var history = calcContext.History.HistoryStore.Value;
        if (history.Any()) {
          if (!onlyIfEmpty || tokens.IsEmpty) {
            var lastEntry = history.Last();
            var ans = lastEntry.Answer;
            var errors = ans.ContainsError();
            if (!errors) {
              var key = "ans";
              var ansNameClone = ans.CloneWithNewName(key);
              tokens.Insert(0, TokenExpressionInsertionCursorHandlings.BeforeCursorIfTied, ansNameClone);
            }
          }
        }
      }
    }

    public static void PreEvaluationAnsHack(this CalculatorContext context) {
      var tokenExpression = context?.GetCurrentExpression()?.Value;
      TokenExpression expression = tokenExpression;
      var first = expression.FirstOrDefault();
      var asString = first as StringWrapper;
      var key = asString?.GetPayload();
      // A null or non-string first token gives a null key and matches no case. Example: the tokens
      // + 5 become ans + 5.
      switch (key) {
        case "*":
        case "^":
        case "+":
        case "/":
          CalculatorContextAdditions.InsertAns(context, false);
          break;
        case "-":
          // A double minus such as - - 3 (three tokens) drops the first minus and prepends ans,
          // giving ans - 3. The history check repeats the conditions of InsertAns, so the minus is
          // not removed when no ans would be inserted.
          if (expression.Count > 2) {
            var second = expression[1] as StringWrapper;
            var secondString = second?.GetPayload();
            if (secondString == "-") {
              var history = context.History.HistoryStore.Value;
              if (history.Any() && !history.Last().Answer.ContainsError()) {
                expression.RemoveAt(0);
                CalculatorContextAdditions.InsertAns(context, false);
              }
            }
          }
          break;
      }
    }

  }
}
