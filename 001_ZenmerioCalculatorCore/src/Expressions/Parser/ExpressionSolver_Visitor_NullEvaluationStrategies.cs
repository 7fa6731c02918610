/*
 * Supplies shared strategies that decide what evaluating a null node yields.
 * NullEvaluationStrategy completes NullVisitingStrategy by returning its own EvaluateNull method
 * as the visit result, so a caller gets a function to run later with an IEvaluationParameter. The
 * variants return C# null, Wrappers.Null, an undefined error token, or a double 0.0; Complain and
 * ZeroFunction both give 0.0.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal static class NullEvaluationStrategies {
        public static NullEvaluationStrategy CSharpNull { get; } = new NullEvaluationStrategyCSharpNull();
        public static NullEvaluationStrategy ZeroFunction { get; } = new NullEvaluationStrategyZeroFunction();
        public static NullEvaluationStrategy NullWrapper { get; } = new NullEvaluationStrategyNullWrapper();
        public static NullEvaluationStrategy Complain { get; } = new NullEvaluationStrategyComplain();
        public static NullEvaluationStrategy Undefined { get; } = new NullEvaluationStrategyUndefined();
    }

    public abstract class NullEvaluationStrategy: NullVisitingStrategy<
        System.Func<IEvaluationParameter, IWrapper>
        > {
        public NullEvaluationStrategy() {
        }

        /// <summary>
        /// Sealed so subclasses only supply EvaluateNull. The method group becomes a delegate bound
        /// to this instance.
        /// </summary>
        public sealed override System.Func<IEvaluationParameter, IWrapper> VisitNull() {
            return EvaluateNull;
        }

        public abstract IWrapper EvaluateNull(IEvaluationParameter parameter);
    }

    internal class NullEvaluationStrategyComplain: NullEvaluationStrategy {
        public override IWrapper EvaluateNull(IEvaluationParameter parameter) {
            return Wrappers.Double(0.0);
        }
    }

    internal class NullEvaluationStrategyCSharpNull: NullEvaluationStrategy {
        public override IWrapper EvaluateNull(IEvaluationParameter parameter) {
            // Callers using this strategy get a plain null back and must check for it.
            return null;
        }
    }

    internal class NullEvaluationStrategyNullWrapper: NullEvaluationStrategy {
        public override IWrapper EvaluateNull(IEvaluationParameter parameter) {
            return Wrappers.Null;
        }
    }

    internal class NullEvaluationStrategyUndefined: NullEvaluationStrategy {
        public override IWrapper EvaluateNull(IEvaluationParameter parameter) {
            // Yields an error token instead of a value, so the undefined result carries on through
            // later evaluation.
            return CalculatorTokens.CreateUndefinedErrorToken();
        }
    }

    internal class NullEvaluationStrategyZeroFunction: NullEvaluationStrategy {
        public override IWrapper EvaluateNull(IEvaluationParameter parameter) {
            return Wrappers.Double(0.0);
        }
    }
}
