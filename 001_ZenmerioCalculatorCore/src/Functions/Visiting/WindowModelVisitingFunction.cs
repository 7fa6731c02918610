/*
 * Adds a window model to an unwrapping function. ApplyWindowModel and SetWindowModel both read the
 * model from whatever source they are given, and GetWindowModel hands it back.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal abstract class WindowModelVisitingFunction : UnwrappingFunction, IGetWindowModel {

        public WindowModelVisitingFunction()
            : base() { }

        private CalculatorWindowModel WindowModel { get; set; }

        public override void ApplyWindowModel(IGetWindowModel model) {
            SetWindowModel(model);
        }

        public CalculatorWindowModel GetWindowModel()
            => WindowModel;

        /// <summary>
        /// A null source clears the stored model.
        /// </summary>
        public void SetWindowModel(IGetWindowModel model) {
            CalculatorWindowModel mostRecentWindowModel = model?.GetWindowModel();
            WindowModel = mostRecentWindowModel;
        }

    }

}
