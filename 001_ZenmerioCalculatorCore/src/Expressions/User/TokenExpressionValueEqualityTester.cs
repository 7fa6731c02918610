using System.Linq;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    /// <summary>
    /// Tells whether a guessed equation gives the mystery equation's values, by evaluating both at
    /// a few sample points of the mystery's variable.
    /// </summary>
    internal static class TokenExpressionValueEqualityTester
    {
        /// <summary>
        /// Sample values of the variable; spread over both signs, away from whole numbers and 0 so
        /// that different functions rarely agree by chance.
        /// </summary>
        static readonly double[] SamplePoints = { -2.7, -1.3, -0.41, 0.37, 0.9, 1.6, 2.45, 3.8 };

        const double RelativeTolerance = 1E-9;

        /// <summary>
        /// True when, at every sample point, both are undefined or both give the same value (within
        /// a relative 1E-9), and at least one point is defined. guessNamesMystery is true when the
        /// guess calls the mystery function itself, so its values agree trivially.
        /// </summary>
        public static bool ValuesAppearToBeEqual(IGetWindowModel window, UserEquation mystery, UserEquation guess, out bool guessNamesMystery)
        {
            var guessText = guess.Expression.GetDisplayString() ?? "";
            guessNamesMystery = guessText.Contains(GuessMyFunctionGameStatics.MysteryFunctionDisplayName)
                || (!string.IsNullOrEmpty(mystery.DefaultDisplayName) && guessText.Contains(mystery.DefaultDisplayName + "("));

            var variableName = mystery.VariableNames?.FirstOrDefault() ?? "x";
            var mysteryFunction = mystery.WrapperFunction(window);
            var guessFunction = guess.WrapperFunction(window);
            int definedPoints = 0;
            foreach (var x in SamplePoints)
            {
                Complex expected, actual;
                using (var parameter = UnivariateEvaluationParameter.GetOrCreate(variableName, Wrappers.Double(x)))
                {
                    expected = mysteryFunction(parameter).ComplexPayload;
                }
                using (var parameter = UnivariateEvaluationParameter.GetOrCreate(variableName, Wrappers.Double(x)))
                {
                    actual = guessFunction(parameter).ComplexPayload;
                }
                bool expectedDefined = !expected.IsNaN() && expected.IsFinite();
                bool actualDefined = !actual.IsNaN() && actual.IsFinite();
                if (expectedDefined != actualDefined)
                {
                    return false;
                }
                if (!expectedDefined)
                {
                    continue;
                }
                definedPoints++;
                var scale = System.Math.Max(1, System.Math.Max(Complex.Abs(expected), Complex.Abs(actual)));
                if (Complex.Abs(expected - actual) > RelativeTolerance * scale)
                {
                    return false;
                }
            }
            return definedPoints > 0;
        }
    }
}
