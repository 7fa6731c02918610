/*
 * Multiplication operator. Scalar pairs are handled per type: complex products with underflow and
 * overflow checks, plain doubles, and big-integer fractions. A scalar and a list multiply each
 * element through ScalarListStrategies.Each. Two lists are tried as dot, matrix-vector,
 * vector-matrix or matrix products before falling back to the base class. It also supplies the
 * identity One, significant-figure counts and a partial derivative.
 */
using System;
using System.Linq;
using System.Numerics;

using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using MathNet.Numerics.LinearAlgebra;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    /// <summary>
    /// Multiplication
    /// </summary>
    internal class Times : WindowModelVisitingFunction, IInfixOperatorFormat {

        public Times() {
        }

        public override IWrapper F1( IWrapper xWrapper ) {
            // A product of a single factor is that factor, returned as a clone.
            var result = xWrapper.CloneIWrapper();
            return result;
        }

        public override bool IsAssociative { get { return true; } }

        public override bool IsCommutative { get { return true; } }

        public override SimplificationModel SimplificationModel {
            get { return SimplificationModels.Times; }
        }

        protected override void Fzz( Complex x, Complex y ) {
            Complex answer = x * y;
            // If both factors are nonzero but the product is zero, the magnitude fell below double
            // range: 1e-200 × 1e-200 gives 0 and an underflow error.
            if( ( answer == Complex.Zero ) &&
                ( x != Complex.Zero ) &&
                ( y != Complex.Zero ) ) {

                _SetError( "complex underflow" );
            } else if( ! answer.IsFinite() &&
                ( x.IsFinite() && y.IsFinite() ) ) {

                // Reached when both factors are finite but the product is not, as with 1e200 ×
                // 1e200; an infinite input skips this check and its product is returned.
                _SetError( "complex overflow" );
            } else {

                _SetResult( answer );
            }
        }

        protected override void Fxx( double x, double y ) {
            // Real doubles get no underflow or overflow check, so 1e200 × 1e200 is returned as
            // infinity.
            double answer = x * y;
            _SetResult( answer );
        }

        protected override void Fff( Fraction<BigIntegerWrapper> x,
            Fraction<BigIntegerWrapper> y ) {

            var answer = x * y;
            _SetResult( answer );
        }

        public override IWrapper Identity { get { return Wrappers.One; } }

        protected override int GetNSigFigsForResult(
            SigFigDouble x,
            SigFigDouble y,
            double output ) {

            int nXSigFigs = x.SigFigs;
            int nYSigFigs = y.SigFigs;

            // The result keeps the smaller count, so 3 and 5 significant figures give 3; output
            // does not affect it.
            int result = Math.Min( nXSigFigs, nYSigFigs );

            return result;
        }

        protected override void Flz(
                ListWrapper list,
                Wrapper scalar ) {

            // Each element is multiplied by the scalar through this function; Fzl below does the
            // same for the reversed order.
            var newResult = ScalarListStrategies.Each.F( this, scalar, list );
            _Result = newResult;
        }

        protected override void Fzl(
            Wrapper scalar,
            ListWrapper list ) {

            var newResult = ScalarListStrategies.Each.F( this, scalar, list );
            _Result = newResult;
        }

        protected override void Fll(
            ListWrapper list1,
            ListWrapper list2 ) {

            // The window model's matrix setting decides whether row or column lists may count as
            // vectors in GenericListProduct.
            var settings = this.GetMatrixSettingsViaWM();
            bool preferDotProduct = settings.InterpretAdjacentRowOrColumnMatrixProductAsDotProduct;
            var newResult = GenericListProduct( list1, list2, true, preferDotProduct );
            // Null means no product applied to these shapes, so the base class handles the pair.
            if( newResult == null ) {
                base.Fll( list1, list2 );

            } else {

                _Result = newResult;
            }

        }

        #region IFunction Members

        /// <summary>
        /// The name
        /// </summary>
        public override string FunctionName { get { return "times"; } }

        /// <summary>
        /// The name
        /// </summary>
        public override string GetParserName() { return "Times"; }

        /// <summary>
        /// Describes the verb, such as "add".
        /// </summary>
        public override string GetVerb() { return "multiply"; }

        /// <summary>
        /// Reports continuity for every input, whatever the index or count.
        /// </summary>
        public override ContinuityType AlwaysContinuous(
            int inputIndex,
            int totalInputs ) {

            return ContinuityType.Continuous;
        }

        public IWrapper GenericListProduct(
            ListWrapper list1,
            ListWrapper list2,
            bool nullOnFailure,
            bool preferDotProduct ) {

            // With preferDotProduct, a list that could be a vector counts as one; otherwise it
            // must surely be one.
            Func<FuzzyBool, bool> test = f =>
                preferDotProduct ? f.CouldBeTrue() : f.IsTrue();

            IWrapper result = null;

            var isVector1 = list1.IsComplexVector();
            var isVector2 = list2.IsComplexVector();
            bool test1 = test( isVector1 );
            bool test2 = test( isVector2 );

            var isMatrix1 = list1.IsComplexMatrix();
            var isMatrix2 = list2.IsComplexMatrix();

            // The dot product is tried first, so when both lists pass the vector test it wins even
            // if they are also matrices.
            if( test1 && test2 ) {
                result = list1.DotProduct( list2 );

            } else if( isMatrix1 ) {
                // Matrix times matrix, else matrix times vector; a matrix paired with a second
                // list that is neither leaves null.
                if( isMatrix2 ) {
                    result = list1.MatrixProduct(
                        list2,
                        nullOnFailure );

                } else if( test2 ) {
                    result = list1.MatrixTimesVector(
                        list2,
                        nullOnFailure );
                }

            } else if( test1 ) {
                // A vector on the left works only with a matrix on the right; every unmatched
                // combination returns null.
                if( isMatrix2 ) {
                    result = list1.VectorTimesMatrix(
                        list2,
                        nullOnFailure );
                }

            }

            return result;
        }

        public override IWrapper PartialDerivativeInternal(
                int argIndex,
                ListWrapper wrappedArgs ) {

            IWrapper result;
            int nArgs = wrappedArgs.Count();
            // The partial derivative of a product is the product of the other factors, so a single
            // factor gives 1.
            if( nArgs == 1 ) {
                result = Wrappers.One;
            } else {
                var otherArgs = new ListWrapper( wrappedArgs );
                // For args (a, b, c) and argIndex 1 this leaves (a, c), wrapped as the unevaluated
                // product a × c.
                otherArgs.RemoveAt( argIndex );
                result = new FunctionWrapper(
                    (IWrapperFunction)FunctionLookups.Multiplication(),
                    otherArgs );
            }

            return result;
        }

        public override IWrapper F2(
            IEvaluationParameter ignored,
            IWrapper x,
            IWrapper y ) {

            var result = base.F2( ignored, x, y );
            return result;
        }

        #endregion IFunction Members

        #region IInfixOperatorFormat Members

        public string GetOperatorName() { return "*"; }

        #endregion IInfixOperatorFormat Members

    }

}
