/*
 * Leaves every variable symbolic: each lookup returns a variable wrapper for the name it was
 * given. Dispose does nothing, so the single shared instance can be handed out freely. Unlike the
 * other parameters here, it does not ask callers to error when evaluation fails.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using System;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    class VariablePreservingEvaluationParameter : EvaluationParameter
    {
        public VariablePreservingEvaluationParameter()
        {
        }

        public override int NVariables
        {
            // Reports Int32.MaxValue rather than a real count, because any name is accepted.
            get => Int32.MaxValue;
        }

        public override void Dispose()
        {
        }

        public override IWrapper GetAnyValue()
        {
            // Represents itself by a symbolic variable named "x".
            return Wrappers.Variable("x");
        }

        public override IWrapper GetValue(string variableName)
        {
            return Wrappers.Variable(variableName);
        }

        public override bool ShouldErrorIfUnableToEvaluate()
        {
            return false;
        }
    }
}
