/*
 * Exposes the pHeads helper as a two-argument function on doubles. The result is treated as
 * possibly discontinuous in its inputs.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class PHeads :
        UnwrappingFunction
    {
        protected override void Fxx(
            [NotNull] double x,
            [NotNull] double y)
        {
            // Both arguments are passed straight to pHeads in the order given, and its result is
            // stored unchanged.
            var result =
                pHeads(x,y);
            this._SetResult(result);
        }

        public override string FunctionName => "Probability of getting exact number of heads";

        public override string GetParserName() {
            return "PHeads";
        }

        /// <summary>
        /// The function is reported as possibly discontinuous for every argument index.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}
