namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Some logical wrappers have more than one presentation on screen.
    /// This class is for converting a wrapper option into its UI, when needed.
    /// </summary>
    internal static class ExpressionUIStateOptionWrapperFactories
    {

        /// <summary>
        /// Single shared instances, so callers can compare by reference and no per-call allocation
        /// happens.
        /// </summary>
        public static ExpressionUIStateOptionWrapperFactory Linear { get; } = new LinearExpressionUIStateOptionWrapperFactory();

        public static ExpressionUIStateOptionWrapperFactory NailedOrLinear { get; } = new MathOrLinearExpressionUIStateOptionWrapperFactory();

        /// <summary>
        /// Picks the factory from the history format setting; any value other than Linear,
        /// including future enum members, falls back to the math-or-linear presentation.
        /// </summary>
        public static ExpressionUIStateOptionWrapperFactory CalculatorHistoryOutput(IGetWindowModel window)
        {
            var format = window.GetSettingsViaWM().HistoryFormat;
            switch (format)
            {
                case CalculatorExpressionFormat.Math:
                    return NailedOrLinear;
                case CalculatorExpressionFormat.Linear:
                    return Linear;
                default:
                    return NailedOrLinear;
            }
        }


    }
}
