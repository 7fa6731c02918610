/*
 * Answers for expressions that have no variables. Any name that is still looked up comes back as a
 * symbolic variable wrapper rather than a value; the parameter reports zero variables and has no
 * representative value. Instances are pooled.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Collections;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    class VariableFreeEvaluationParameter : EvaluationParameter
    {
        public VariableFreeEvaluationParameter()
        {

        }

        public override IWrapper GetValue(string variableName)
        {
            // Users should avoid this category of input, but we better handle it gracefully.
            return Wrappers.Variable(variableName);
        }

        static readonly Stack<VariableFreeEvaluationParameter> _Pool = new Stack<VariableFreeEvaluationParameter>();

        public static VariableFreeEvaluationParameter GetOrCreate()
        {
            return StackAdditions.GetOrCreate(_Pool);
        }

        public override void Dispose()
        {
            StackAdditions.Dispose(_Pool, this);
        }

        public override int NVariables
        {
            get => 0;
        }

        /// <summary>
        /// Null, because there are no variables to pick a value from.
        /// </summary>
        public override IWrapper GetAnyValue()
        {
            return null;
        }

        public override bool ShouldErrorIfUnableToEvaluate()
        {
            return true;
        }
    }
}
