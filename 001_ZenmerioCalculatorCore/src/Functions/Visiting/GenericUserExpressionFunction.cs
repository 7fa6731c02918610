/*
 * Base for functions that run a user-defined expression. The expression is not stored: each read
 * of Expression asks the package for it using the current window model, so it follows whatever
 * model ApplyWindowModel last supplied. The constructor also creates one evaluation parameter that
 * subclasses reuse on every evaluation instead of allocating a new one.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal abstract class GenericUserExpressionFunction : WrapperFunction, IGetWindowModel {
        protected UserExpressionInvokablePackage InvokablePackage { get; set; }

        protected string ExpressionName => InvokablePackage.Name;

        /// <summary>
        /// Resolved afresh on each access, so changing WindowModel changes which expression later
        /// calls see.
        /// </summary>
        public UserExpression Expression {
            get {
                var package = InvokablePackage;
                var model = WindowModel;
                return package.GetInvokable(model);
            }
        }

        private CalculatorWindowModel _WindowModel { get; set; }

        public CalculatorWindowModel WindowModel {
            get => _WindowModel;
            set {
                if (_WindowModel != value) {
                    _WindowModel = value;
                }
            }
        }

        public CalculatorWindowModel GetWindowModel() => WindowModel;

        public override void ApplyWindowModel(IGetWindowModel model) {
            // A null model leaves WindowModel null.
            WindowModel = model?.GetWindowModel();
        }

        public override int MinimumNumberOfArguments => InvokablePackage.MinimumNumberOfArguments;

        public GenericUserExpressionFunction(UserExpression expression)
            : this(new UserExpressionInvokablePackage(expression)) { }

        protected GenericUserExpressionFunction(UserExpressionInvokablePackage package) {
            InvokablePackage = package;

            InitializeEvaluationParameter();
        }

        private void InitializeEvaluationParameter() {
            EvaluationParameter = new NonCheckingUnivariateEvaluationParameter();
        }

        /// <summary>
        /// Shared by every evaluation made through this instance; subclasses set its value before
        /// each call.
        /// </summary>
        protected NonCheckingUnivariateEvaluationParameter EvaluationParameter { get; set; }
    }

}
