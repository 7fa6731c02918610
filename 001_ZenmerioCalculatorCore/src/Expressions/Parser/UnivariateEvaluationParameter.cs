/*
 * Beyond the summary: the name test is an exact, case-sensitive string comparison, and a miss also
 * calls the debug hook. Constructors make unpooled objects, while GetOrCreate draws from the pool;
 * Dispose pushes any instance onto the pool, wherever it came from.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    /// <summary>
    /// Only supplies a value to one variable name; any other name gives NaN.
    /// </summary>
    class UnivariateEvaluationParameter : EvaluationParameter
    {
        public string VariableName { get; set; }

        public IWrapper Value { get; set; }

        static readonly Stack<UnivariateEvaluationParameter> _Pool = new Stack<UnivariateEvaluationParameter>();

        private void Setup(string variableName, IWrapper value)
        {
            VariableName = variableName;
            Value = value;
        }

        public UnivariateEvaluationParameter(string variableName, IWrapper value)
            : this()
        {
            Setup(variableName, value);
        }

        /// <summary>
        /// Wraps the number through Wrappers.Double before storing it.
        /// </summary>
        public UnivariateEvaluationParameter(string variableName, double value)
            : this(variableName, Wrappers.Double(value))
        {

        }


        /// <summary>
        /// Uses the caller's set by reference in place of a fresh one.
        /// </summary>
        public UnivariateEvaluationParameter(string variableName, IWrapper value, HashSet<UserExpression> visitedExpressions)
            : this(variableName, value)
        {
            VisitedExpressions = visitedExpressions;
        }

        public UnivariateEvaluationParameter()
        {
        }

        public override IWrapper GetValue(string variableName)
        {
            IWrapper result;
            // Exact ordinal comparison: with VariableName "x", a lookup of "X" falls to the NaN
            // branch.
            if (variableName == VariableName)
            {
                result = Value;
            }
            else
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                result = Wrapper.NaN;
            }

            return result;
        }

        public override void Dispose()
        {
            StackAdditions.Dispose(_Pool, this);
        }

        public static UnivariateEvaluationParameter GetOrCreate(string variableName, IWrapper value)
        {
            var result = StackAdditions.GetOrCreate(_Pool);
            result.Setup(variableName, value);
            return result;
        }

        public override int NVariables
        {
            get => 1;
        }

        /// <summary>
        /// Returns the value without checking any name.
        /// </summary>
        public override IWrapper GetAnyValue()
        {
            return Value;
        }

        public override bool ShouldErrorIfUnableToEvaluate()
        {
            return true;
        }
    }
}
