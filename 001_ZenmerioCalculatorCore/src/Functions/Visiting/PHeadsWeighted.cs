/*
 * Handles the weighted-coin head probability. Two double arguments go to the pHeads helper, while
 * the three-argument overload checks for errors and then calls WeightedCoinProbability with its
 * flag set to true.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class PHeadsWeighted :
        UnwrappingFunction
    {
        protected override void Fxx(
            [NotNull] double x,
            [NotNull] double y)
        {
            // With two arguments, the same pHeads helper as the unweighted function is called.
            var result =
                pHeads(x,y);
            this._SetResult(result);
        }

        public override string FunctionName => "Probability of getting exact number of heads with a weighted coin";

        public override string GetParserName() {
            return "PHeadsWeighted";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// The evaluation parameter is not read. The three wrappers are checked for errors before
        /// any of their double payloads are read.
        /// </summary>
        public override IWrapper F3(
            [NotNull] IEvaluationParameter ignored,
            [NotNull] IWrapper xWrapper,
            [NotNull] IWrapper yWrapper,
            [NotNull] IWrapper zWrapper)
        {
            // FirstError returns the first error among the three arguments, or null. A non-null
            // result is returned as this call's result without computing anything.
            var resultError =
                IWrapperAdditions.FirstError(xWrapper, yWrapper, zWrapper);
            if (resultError == null) {
                var x = xWrapper.DoublePayload;
                var y = yWrapper.DoublePayload;
                var z = zWrapper.DoublePayload;
                // The third argument is passed second and the second argument third. The true flag
                // is the only difference from PHeadsWeightedAtLeast. The helper's return value is
                // returned through the same variable.
                resultError = FunctionImplementations.WeightedCoinProbability(x,z,y,true);
            }

            return resultError;
        }
    }
}
