/*
 * Shared driver for the numerical integrals. F3 takes start, end and number of pieces, checks
 * them, then walks nPoints equally spaced sample points from the start, adding f(point) × step ×
 * Coefficient(i). Subclasses choose the rule only through nPoints, Coefficient and, if needed,
 * PointDelta; the evaluation parameter is reused for every sample.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal abstract class UserExpressionNumericalIntegral : GenericUserExpressionFunction {
        protected UserExpressionNumericalIntegral(UserExpressionInvokablePackage package) : base(package) { }

        public abstract int nPoints(int nPieces);

        public abstract double Coefficient(int iPoint, int nPoints);

        public virtual Complex PointDelta(Complex overallDelta, int nPieces)
            => overallDelta / nPieces;

        public override IWrapper F3(IEvaluationParameter parameter, IWrapper x, IWrapper y, IWrapper z) {
            // Any error argument is returned before its payload is read.
            var xError = x.FirstError(y, z);
            if (xError != null) {
                return xError;
            }

            var xComplex = x.ComplexPayload;
            var yComplex = y.ComplexPayload;
            var nPiecesDouble = z.DoublePayload;

            if (!nPiecesDouble.IsFinite()) {
                return new ErrorWrapper("Number of pieces must be an integer");
            }

            var nPieces = (int)nPiecesDouble;

            // The cast drops the fraction, so 2.5 becomes 2 and the comparison rejects it; 3.0
            // passes as 3.
            if (nPiecesDouble != nPieces) {
                return new ErrorWrapper("Number of pieces must be an integer");
            }

            if (nPieces <= 0) {
                return new ErrorWrapper("Number of pieces must be at least 1");
            }

            // Endpoints may be complex; the samples then lie on the straight segment between them.
            if (!xComplex.IsFinite() || !yComplex.IsFinite()) {
                return new ErrorWrapper("Both endpoints of integration must be finite");
            }

            Complex ret = 0;
            var function = Expression.WrapperFunction(this);
            if (function == null) {
                return Expression.ErrorWrapper;
            }
            var evaluateHere = EvaluationParameter;
            evaluateHere.VisitedExpressions = parameter.VisitedExpressions;

            var delta = PointDelta(yComplex - xComplex, nPieces);

            var nPoints = this.nPoints(nPieces);
            var currentX = xComplex;
            // currentX grows by repeated addition of delta, so the last sample is start +
            // (nPoints−1)·delta: the end point for the trapezoid and Simpson rules, one step short
            // of it for the Riemann sum.
            for (var i = 0; i < nPoints; i++) {
                var dCoef = Coefficient(i, nPoints);

                evaluateHere.Setup(currentX);

                var y1PreProcessedWrapper = function(evaluateHere);
                if (y1PreProcessedWrapper.IsError()) {
                    return y1PreProcessedWrapper;
                }

                var y1Complex = y1PreProcessedWrapper.ComplexPayload;
                // A NaN sample stops the integral and reports the point where it happened.
                if (y1Complex.IsNaN()) {
                    var xDisplay = currentX.DecimalDisplayStringWithCurrentSettings(this);
                    return new ErrorWrapper($"Function is undefined at {xDisplay}");
                }

                var yHere = y1Complex * delta * dCoef;
                ret = ret + yHere;
                currentX += delta;
            }

            return new ComplexWrapper(ret);
        }

    }

}
