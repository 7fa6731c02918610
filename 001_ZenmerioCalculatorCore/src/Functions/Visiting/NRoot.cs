/*
 * Computes an nth root. Doubles use the nroot helper, while big integers first try for an exact
 * integer root and otherwise defer to the base class.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class NRoot :
        UnwrappingFunction
    {
        protected override void Fxx(
            [NotNull] double x,
            [NotNull] double y)
        {
            var result =
                nroot(x,y);
            this._SetResult(result);
        }

        public override void FBigBig(System.Numerics.BigInteger x, System.Numerics.BigInteger y) {
            // NRootExact is called on the second argument with the first as its parameter. When it
            // yields a value, that value is stored as an exact integer result.
            var nroot = y.NRootExact(x);
            if (nroot.HasValue) {
                this._SetResult(nroot.Value);
            } else {
                // With no exact root, the base class's generic big-integer handling produces the
                // result.
                base.FBigBig(x, y);
            }
        }

        public override string FunctionName => "nth root";

        public override string GetParserName() {
            return "NRoot";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            // Continuity is declared per argument position. Position 0 may be discontinuous,
            // position 1 is continuous, and any other index throws BreakingException, so only two
            // arguments are expected.
            switch (inputIndex) {
                case 0:
                    return ContinuityType.MaybeNotContinuous;
                case 1:
                    return ContinuityType.Continuous;
                default:
                    throw new BreakingException();
            }
        }
    }
}
