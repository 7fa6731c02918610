/*
 * Handles the at-least form of the weighted-coin head probability. It has only a three-argument
 * path, which checks for errors and then calls WeightedCoinProbability with its flag set to false.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class PHeadsWeightedAtLeast :
        UnwrappingFunction
    {
        public override string FunctionName => "Probability of getting at least number of heads with a weighted coin";

        public override string GetParserName() {
            return "PHeadsWeightedAtLeast";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// The evaluation parameter is not read. All three arguments must be free of errors before
        /// their double payloads are taken.
        /// </summary>
        public override IWrapper F3(
            [NotNull] IEvaluationParameter ignored,
            [NotNull] IWrapper xWrapper,
            [NotNull] IWrapper yWrapper,
            [NotNull] IWrapper zWrapper)
        {
            // When any argument already carries an error, the first such error is returned as the
            // result.
            var resultError =
                IWrapperAdditions.FirstError(xWrapper, yWrapper, zWrapper);
            if (resultError == null) {
                var x = xWrapper.DoublePayload;
                var y = yWrapper.DoublePayload;
                var z = zWrapper.DoublePayload;
                // The argument order is x, z, y, as in PHeadsWeighted. Only the false flag
                // separates the two.
                resultError = FunctionImplementations.WeightedCoinProbability(x, z, y,false);
            }

            return resultError;
        }

        /// <summary>
        /// At least three arguments are required, matching the single three-argument overload this
        /// class provides.
        /// </summary>
        public override int MinimumNumberOfArguments => 3;
    }
}
