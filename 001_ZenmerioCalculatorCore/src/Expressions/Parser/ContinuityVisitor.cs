/*
 * Works out how continuous an expression is by folding a ContinuityType up the parse tree.
 * Numbers, booleans, null and e-expressions count as Constant, and variables count as Continuous.
 * A function call or binary operator composes each operand's type with the function's own
 * continuity at that argument position, then merges the results with Combine. List content is not
 * classified and aborts the visit.
 */
using Antlr;
using static Antlr.CalculatorExpressionParser;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;



namespace Zenmerio.Calculator.Core.Expressions.Parser
{
  class ContinuityVisitor : FunctionDependentParserVisitor<ContinuityType>
  {

    /// <summary>
    /// Any list literal throws BreakingException, so a caller that classifies expressions
    /// containing lists must be ready to catch it.
    /// </summary>
    protected override ContinuityType HandleListContent(IEnumerable<ContinuityType> userParams)
    {
      throw new BreakingException();
    }

    public override ContinuityType VisitNull(NullContext context)
    {
      return ContinuityType.Constant;
    }

    public ContinuityVisitor()
    {

    }

    public override ContinuityType VisitVariable(VariableContext context)
    {
      return ContinuityType.Continuous;
    }

    public override ContinuityType VisitBoolean(BooleanContext context)
    {
      return ContinuityType.Constant;
    }



    public override ContinuityType VisitEExpr(EExprContext context)
    {
      return ContinuityType.Constant;
    }

    public override ContinuityType VisitSymbol(SymbolContext context)
    {
      return base.VisitSymbol(context);
    }

    /// <summary>
    /// Starts from Constant, so a call with no arguments comes out Constant. Argument i's type is
    /// composed with the function's answer for position i of nParams, then merged into the running
    /// result.
    /// </summary>
    protected override ContinuityType HandleFunctionCall(string functionName, IEnumerable<ContinuityType> userParams)
    {
      // Materialised once so that the count and the indexed reads below enumerate the sequence
      // only once.
      var userParamsList = userParams.ToList();
      var nParams = userParamsList.Count;
      var function = FunctionLookups.FunctionNamed(functionName);

      var result = ContinuityType.Constant;
      for (int i = 0; i < nParams; i++)
      {
        var userParam = userParamsList[i];
        var functionContinuity = function.AlwaysContinuous(i, nParams);
        var temp = userParam.Compose(functionContinuity);
        result = result.Combine(temp);
      }
      return result;
    }

    /// <summary>
    /// Operands are treated as positions 0 and 1 of a two-argument function, the same rule
    /// HandleFunctionCall uses. The factory f runs on every use of the returned delegate, not once
    /// when BinOp is called.
    /// </summary>
    protected override Func<ContinuityType, ContinuityType, ContinuityType> BinOp(Func<IWrapperFunction> f)
    {
      return (type1, type2) =>
      {
        var function = f();
        var continuity1 = function.AlwaysContinuous(0, 2);
        var continuity2 = function.AlwaysContinuous(1, 2);
        var combined1 = type1.Compose(continuity1);
        var combined2 = type2.Compose(continuity2);
        var result = combined1.Combine(combined2);
        return result;
      };
    }

    public override ContinuityType VisitNumber(NumberContext context)
    {
      return ContinuityType.Constant;
    }

    public override ContinuityType VisitEExpression(EExpressionContext context)
    {
      return ContinuityType.Constant;
    }
  }
}
