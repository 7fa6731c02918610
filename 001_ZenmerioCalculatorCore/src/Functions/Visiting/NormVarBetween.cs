/*
 * Exposes the normVarBetween helper as a two-argument function on doubles and reports it as
 * continuous in every argument.
 */
using System.Numerics;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class NormVarBetween :
        UnwrappingFunction
    {
        protected override void Fxx(
            [NotNull] double x,
            [NotNull] double y)
        {
            // Both arguments go to normVarBetween in their given order, and its double result is
            // stored unchanged.
            var result =
                normVarBetween(x,y);
            this._SetResult(result);
        }

        public override string FunctionName => "normVarBetween";

        public override string GetParserName() {
            return "NormVarBetween";
        }

        /// <summary>
        /// The function is reported as continuous for every argument index.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }
    }
}
