/*
 * Exposes a number display setting's output form as an IWrapperFunction; the as-cast through
 * object gives null when that form does not implement the interface.
 */
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core
{
    internal static class CalculatorNumberDisplaySettingsAdditions
    {
        public static IWrapperFunction GetOutputFormAsFunction(this Zenmerio.Common.Maths.DisplayStrings.NumberDisplaySettings settings)
        {
            IWrapperFunction outputFormAsFunction = (object)settings.OutputForm as IWrapperFunction;

            return outputFormAsFunction;
        }
    }
}
