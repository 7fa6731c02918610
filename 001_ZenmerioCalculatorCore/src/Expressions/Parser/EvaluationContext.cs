/*
 * Carries the settings that one evaluation run reads: how nulls are treated, how string lex
 * failures are handled, which numeric wrapper strategy applies, whether the output must be a fresh
 * object, and the window model. All of them are settable, so a context can be adjusted after it is
 * built.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
  public class EvaluationContext
  {
    public EvaluationContext()
    {

    }

    public NullEvaluationStrategy NullStrategy { get; set; }

    public StringLexFailureHandling LexHandling { get; set; }

    public CalculatorWindowModel WindowModel { get; set; }

    public NumericalWrapperStrategy NumberStrategy { get; set; }

    public bool RequireThatOutputBeFreshObject { get; set; }

    /// <summary>
    /// When store is null, WindowModel stays null instead of throwing.
    /// </summary>
    public EvaluationContext(IGetWindowModel store, NullEvaluationStrategy nullStrat, StringLexFailureHandling lexHandling, NumericalWrapperStrategy numberStrat, bool requireThatOutputBeFreshObject, IWrapperFunction outputForm = null)
    {
      WindowModel = store?.GetWindowModel();
      NullStrategy = nullStrat;
      LexHandling = lexHandling;
      NumberStrategy = numberStrat;
      RequireThatOutputBeFreshObject = requireThatOutputBeFreshObject;
    }
  }
}
