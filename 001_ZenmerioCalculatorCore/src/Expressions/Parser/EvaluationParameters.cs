/*
 * Shortcut factories for evaluation parameters. NonChecking and XY draw from their classes' pools,
 * Univariate always constructs a new object, and VariablePreserving is a single instance created
 * lazily.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    static class EvaluationParameters
    {
        public static NonCheckingUnivariateEvaluationParameter NonChecking()
        {
            return NonCheckingUnivariateEvaluationParameter.GetOrCreate();
        }

        public static NonCheckingUnivariateEvaluationParameter NonChecking(double x)
        {
            return NonCheckingUnivariateEvaluationParameter.GetOrCreate(x);
        }

        /// <summary>
        /// Setup overwrites both coordinates, because the pooled instance may still hold values
        /// from an earlier use.
        /// </summary>
        public static XYEvaluationParameter XY(double x, double y)
        {
            var result = XYEvaluationParameter.GetOrCreate();
            result.Setup(x, y);
            return result;
        }

        /// <summary>
        /// Constructs a new instance rather than drawing from UnivariateEvaluationParameter's pool.
        /// </summary>
        public static EvaluationParameter Univariate(string variableName, IWrapper value)
        {
            return new UnivariateEvaluationParameter(variableName, value);
        }

        public static EvaluationParameter Univariate(string variableName, double value)
        {
            return Univariate(variableName, Wrapper.From(value));
        }

        static EvaluationParameter _VariablePreserving;

        /// <summary>
        /// Created on first read; every later read returns the same object. Its Dispose does
        /// nothing, so sharing it never returns it to a pool.
        /// </summary>
        public static EvaluationParameter VariablePreserving
        {
            get
            {
                if (_VariablePreserving == null)
                {
                    _VariablePreserving = new VariablePreservingEvaluationParameter();
                }

                return _VariablePreserving;
            }
        }
    }
}
