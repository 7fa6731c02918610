/*
 * Supplies variable values by name during evaluation and can be disposed and reset. It also tracks
 * the visited user expressions, reports a variable count, and says whether a failure to evaluate
 * should be an error.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	public interface IEvaluationParameter : IDisposable, IReset
	{
		IWrapper GetValue(string variableName);
        HashSet<UserExpression> VisitedExpressions { get; set; }
        int NVariables { get; }
        IWrapper GetAnyValue();
	    bool ShouldErrorIfUnableToEvaluate();
	}
}
