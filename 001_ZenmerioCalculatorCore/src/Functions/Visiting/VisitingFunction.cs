/*
 * Base for one-argument functions that pick their behaviour from the runtime type of the argument.
 * F1 calls Accept so the wrapper calls back the matching Visit overload, which records the
 * outcome; F1 then reads it with GetResult. Distribution wrappers are answered with a wrong-type
 * error here, and every other wrapper type is left to subclasses.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal abstract class VisitingFunction : WrapperFunction, IWrapperVisitor {

        public VisitingFunction() { }

        #region IWrapperFunction

        public virtual IWrapper F1(IWrapper xWrapper) {
            xWrapper.Accept(this);
            var ret = GetResult();

            if (ret == null) {
                _SetError("Programmer error; please report");
            }
            // When the result is an error and the argument was already an error, the argument's
            // message replaces it, so the original failure passes through unchanged.
            if (ret.IsError()) {
                if (xWrapper.IsError()) {
                    _SetError(xWrapper.ErrorPayload);
                }
                ret = GetResult();
            }
            return ret;
        }

        /// <summary>
        /// The evaluation parameter is not used.
        /// </summary>
        public override IWrapper F1(IEvaluationParameter parameter, IWrapper x) {
            return F1(x);
        }

        #endregion

        #region IWrapperVisitor

        public abstract void Visit(BigIntegerWrapper x);
        public abstract void Visit(BoolWrapper x);
        public abstract void Visit(ComplexWrapper x);
        public void Visit(UnivariateDistributionWrapper wrapper) {
            VisitingFunctionAdditions.WrongTypesError(this, wrapper);
        }
        public abstract void Visit(DoubleWrapper x);
        public abstract void Visit(ErrorWrapper x);
        public abstract void Visit(FractionWrapper x);
        public abstract void Visit(ListWrapper x);
        public abstract void Visit(NullWrapper x);
        public abstract void Visit(SigFigDoubleWrapper x);
        public abstract void Visit(StringWrapper x);
        public abstract void Visit(FunctionWrapper x);
        public abstract void Visit(VariableWrapper x);

        #endregion

        #region Utility

        protected virtual void EvaluationError() {
            string message = DefaultErrorMessage();
            _SetError(message);
        }

        protected virtual void EvaluationError(IWrapper x) {
            if ((x != null) && (x.IsError())) {
                _SetError(x.ErrorPayload);
            } else {
                EvaluationError();
            }
        }

        /// <summary>
        /// The first error among the arguments, left to right, supplies the message; with none, the
        /// default message is used. Example: (ok, error e, ok) reports e.
        /// </summary>
        protected virtual void EvaluationError(IWrapper x, IWrapper y) {
            if ((x != null) && (x.IsError())) {
                _SetError(x.ErrorPayload);
            } else {
                EvaluationError(y);
            }
        }

        protected virtual void EvaluationError(IWrapper x, IWrapper y, IWrapper z) {
            if ((x != null) && (x.IsError())) {
                _SetError(x.ErrorPayload);
            } else {
                EvaluationError(y, z);
            }
        }

        /// <summary>
        /// Retries with the wrapper's backup value through F1, which dispatches on the backup's
        /// type; with no backup the argument's error or the default message is set.
        /// </summary>
        protected virtual void FailedToEvaluate(IWrapper x) {
            var backupWrapper = x.GetEvaluationBackupWithoutAttributes();
            if (backupWrapper == null) {
                EvaluationError(x);
            } else {
                F1(backupWrapper);
            }
        }

        #endregion

    }
}
