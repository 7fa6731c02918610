/*
 * Keeps each calculator history step as an input token expression paired with an answer wrapper,
 * plus helpers that compare and render entries. Entries are compared either by their display
 * strings or mathematically. The mathematical comparison can append a description of the mismatch
 * to a caller's list. Rendering goes through the window model: the answer is resolved, output UI
 * states are built, and a row string is assembled as "input=output". When the answer cannot
 * produce its display text quickly, that text is stored back on it.
 */
using Zenmerio.Calculator.Core.Contexts.Test;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.DataLayer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zenmerio.Calculator.Core.Contexts.Calculator {
  static class CalculatorHistoryEntries {
    public const string EditMatrixTipString = "Triple tap a matrix key to define the value of the matrix.";
    /// <summary>
    /// Builds a text-only entry whose answer is an empty string wrapper. EditMatrixTip builds a new
    /// such entry on every read.
    /// </summary>
    public static CalculatorHistoryEntry StringEntry(string content) {
      var input = TokenExpressions.String(content);
      var output = Wrappers.String("");
      var result = new CalculatorHistoryEntry(input, output);
      return result;
    }
    public static CalculatorHistoryEntry EditMatrixTip { get { return StringEntry(EditMatrixTipString); } }
  }
  class CalculatorHistoryEntry : IIsValid {
    public CalculatorHistoryEntry(TokenExpression expression, IWrapper answer) {
      this.Expression = expression;
      Answer = answer.CloneIWrapper();
    }
    public TokenExpression Expression { get; private set; }
    public IWrapper Answer { get; private set; }
    /// <summary>
    /// An entry is valid only when both the input expression and the cloned answer are non-null.
    /// </summary>
    public bool IsValid() { return Expression != null && Answer != null; }
    public override string ToString() { return AnyType.DebugName(this) + " " + this.Expression.Encoding; }
  }
  static class CalculatorHistoryEntryAdditions {
    /// <summary>
    /// True only when both the input and the answer (turned into a token expression) render exactly
    /// to the given strings. If either expression is null, the result is false.
    /// </summary>
    public static bool DisplayEquals(this CalculatorHistoryEntry entry, string display, string answer) {
      var result = false;
      var expression = entry.Expression;
      var answerExpression = entry.Answer.ToTokenExpression();
      if (expression != null && answerExpression != null) {
        if (expression.GetDisplayString() == display) {
          if (answerExpression.GetDisplayString() == answer) {
            result = true;
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Inputs must match by encoding. Outputs are first compared by equivalence, and only on
    /// failure are the unevaluated functions in both answers evaluated, with variables kept, and
    /// compared again. A true result needs both parts to match.
    /// </summary>
    public static bool MathEquals(this CalculatorHistoryEntry entry, CalculatorHistoryEntry other, List<String> errorMessages) {
      var expressionEqual = entry.Expression.EqualsEncoding(other.Expression);
      var outputEqual = entry.Answer.MathEquals(other.Answer, WrapperEqualityComparers.Equivalence);
      if (!outputEqual) {
        var crappedSelfAnswer = entry.Answer.EvaluateUnevaluatedFunctions(EvaluationParameters.VariablePreserving);
        var crappedOtherAnswer = other.Answer.EvaluateUnevaluatedFunctions(EvaluationParameters.VariablePreserving);
        outputEqual = crappedSelfAnswer.MathEquals(crappedOtherAnswer, WrapperEqualityComparers.Equivalence);
      }
      var result = expressionEqual && outputEqual;
      // Runs only on a mismatch with a caller-supplied list. The message names which part failed
      // and quotes both serialized entries, or quotes the shared encoding once when both entries
      // serialize to the same text.
      if ((expressionEqual && outputEqual) == false && errorMessages != null) {
        var loose = "";
        if (!expressionEqual && !outputEqual) loose = "input and output";
        else if (!expressionEqual) loose = "input";
        else if (!outputEqual) loose = "output";
        var extremelyLoose1 = JsonConvertAdditions.SerializeExpressionObject(entry, false);
        var extremelyLoose2 = JsonConvertAdditions.SerializeExpressionObject(other, false);
        var extremelyLoose = extremelyLoose1 == extremelyLoose2 ?
          "two history entries which both encode to " + extremelyLoose1 :
          extremelyLoose1 + " and " + extremelyLoose2;
        var errorMessage = "Failed to match " + loose + " for " + extremelyLoose;
        errorMessages.Add(errorMessage);
      }
      return result;
    }
    /// <summary>
    /// "input=output" as the history row shows them, shortened for a menu title when abbreviate
    /// is set.
    /// </summary>
    public static string GetCalculationString(this CalculatorHistoryEntry entry, IGetWindowModel window, bool abbreviate) {
      // Each side uses the last UI state its factory produces. A null state adds nothing to the
      // string, so a missing output gives "input=".
      var input = ExpressionUIStateOptionFactories.CalculatorHistoryInput(window).FromToken(entry.Expression, window)?.LastOrDefault();
      var output = entry.GetOutputStates(window)?.LastOrDefault();
      var raw = input?.CopyText() + "=" + output?.CopyText();
      return abbreviate ? Menus.CalculatorMenus.Abbreviate(raw) : raw;
    }
    /// <summary>
    /// The answer is first resolved through the window model against the input expression, and the
    /// states are built from that result.
    /// </summary>
    public static List<IExpressionUIState> GetOutputStates(this CalculatorHistoryEntry entry, IGetWindowModel window) {
      var answer = entry.Answer;
      var rawInputExpression = entry.Expression;
      var calcInputExpression = window.ResolveOutputViaWM(answer, rawInputExpression);
      var nailedState = ExpressionUIStateWrapperFactories.Nailed.FromWrapper(calcInputExpression, window);
      var outputStates = ExpressionUIStateOptionWrapperFactories.CalculatorHistoryOutput(window).FromWrapper(calcInputExpression, window);
      var canQuicklyGet = answer.CanGetDisplayStringQuickly();
      // For answers that cannot produce display text quickly, the last output state's raw text is
      // stored on AttributeDisplayString when that state is a text state. Last() requires at least
      // one output state.
      if (canQuicklyGet == false) {
        var lastTextState = outputStates.Last() as TextExpressionUIState;
        if (lastTextState.ReturningNullCheck()) {
          answer.AttributeDisplayString = lastTextState.GetRawDisplayText();
        }
      }
      return outputStates;
    }
  }
}
