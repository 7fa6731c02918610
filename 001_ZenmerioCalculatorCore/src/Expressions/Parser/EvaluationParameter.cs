/*
 * Abstract source of variable values for evaluation. Subclasses decide how a name maps to a
 * wrapper, how many variables they report, what GetAnyValue returns, whether a failed evaluation
 * should error, and what Dispose does; most return themselves to a pool. Every instance carries a
 * VisitedExpressions set, which Reset empties.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Calculator.Core.Expressions.TreeTokens;

using Zenmerio.Common;

using Object = System.Object;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    public abstract class EvaluationParameter : IEvaluationParameter, IReset
    {
      /// <summary>
      /// Set of user expressions recorded during evaluation. It can be shared by reference between
      /// parameters.
      /// </summary>
      public HashSet<UserExpression> VisitedExpressions { get; set; }

      public EvaluationParameter()
        {
            this.VisitedExpressions = new HashSet<UserExpression>();
        }

      /// <summary>
      /// Stores the caller's set itself rather than a copy, so Reset on this parameter also empties
      /// the caller's set.
      /// </summary>
      public EvaluationParameter(HashSet<UserExpression> visitedExpressions)
        {
            VisitedExpressions = visitedExpressions;
        }

      public abstract IWrapper GetValue(string variableName);

        public void Reset()
        {
            VisitedExpressions.Clear();
        }

        public abstract int NVariables { get; }

        public abstract void Dispose();

        public abstract IWrapper GetAnyValue();

        public static NonCheckingUnivariateEvaluationParameter NonChecking()
        {
            return NonCheckingUnivariateEvaluationParameter.GetOrCreate();
        }

        public abstract bool ShouldErrorIfUnableToEvaluate();
    }
}
