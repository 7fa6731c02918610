/*
 * Implements binary subtraction, written with the infix "-" operator. Separate overloads handle
 * complex numbers, doubles, exact fractions and element-wise lists, and mixing a scalar with a
 * list is rejected. The one-argument fraction overload negates its input. Significant figures
 * reuse the rule from Plus.
 */
using MathNet.Numerics.LinearAlgebra;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Minus :
        UnwrappingFunction,
        IInfixOperatorFormat
    {
        public override SimplificationModel SimplificationModel => SimplificationModels.Minus;

        protected override void Fzz(
            System.Numerics.Complex x,
            System.Numerics.Complex y)
        {
            // Overflow is reported only when both inputs are finite but the difference is not, for
            // example 1e308 minus -1e308. An input that is already infinite passes its infinite
            // result through.
            var result = x - y;
            if (!result.IsFinite() &&
                x.IsFinite() &&
                y.IsFinite())
            {
                this._SetError("complex overflow");
                return;
            }

            this._SetResult(result);
        }

        /// <summary>
        /// The double overload performs no overflow check, so a non-finite difference is stored as
        /// it is.
        /// </summary>
        protected override void Fxx(double x, double y) {
            var difference = x - y;
            this._SetResult(difference);
        }

        protected override void Fll(ListWrapper list1, ListWrapper list2) {
            // Lists are subtracted element by element through the EachWithCheck strategy, which
            // receives this function so that it can apply the function to each pair.
            var result =
                ListListStrategies.EachWithCheck.F(this, list1, list2);

            this._Result = result;
        }

        /// <summary>
        /// Subtracting between a scalar and a list is not defined here, in either order, so both
        /// overloads report a wrong-types error.
        /// </summary>
        protected override void Fzl(Wrapper scalar, ListWrapper list) {
            this.WrongTypesError(scalar, list);
        }

        protected override void Flz(ListWrapper list, Wrapper scalar) {
            this.WrongTypesError(list, scalar);
        }

        /// <summary>
        /// The one-argument fraction overload returns the negation, so Minus(3/4) gives -3/4.
        /// </summary>
        protected override void Ff(Fraction<BigIntegerWrapper> f) {
            this._SetResult(f.GetNegation());
        }

        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y) {
            var difference = x - y;
            this._SetResult(difference);
        }

        public override string FunctionName => "Minus";

        public override string GetParserName() {
            return "Minus";
        }

        public override string GetVerb() {
            return "subtract";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }

        /// <summary>
        /// Sig-fig handling is delegated to Plus, so addition and subtraction round the same way.
        /// </summary>
        protected override int GetNSigFigsForResult(SigFigDouble x, SigFigDouble y, double output) {
            return Plus.GetAddSubtractSigFigs(x, y, output);
        }

        /// <summary>
        /// d(x - y)/dx is 1 and d(x - y)/dy is -1. Every index other than 1 gets 1.
        /// </summary>
        public override IWrapper PartialDerivativeInternal(int argIndex, ListWrapper wrappedArgs) {
            return argIndex != 1
                ? Wrappers.One
                : Wrappers.BigInteger(-1);
        }

        public string GetOperatorName() {
            return "-";
        }
    }
}
