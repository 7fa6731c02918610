/*
 * Snaps doubles and complex numbers lying within NumericalTolerances.DoubleCloseToInteger of
 * integers. Lists are handled by recursing through them in the base class, and every other wrapper
 * passes through unchanged.
 */
using System.Numerics;
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class MatrixRoundoffVisitor : NoRoundoffVisitor
    {
        public override IWrapper Visit(ComplexWrapper wrapper)
        {
            Complex dv = wrapper.GetPayload();
            Complex roundoff = dv.RoundSmallPartsToIntegers(NumericalTolerances.DoubleCloseToInteger);
            // When rounding changes nothing, the original instance is returned and no new wrapper
            // is allocated.
            var ret = dv == roundoff
                ? wrapper
                : Wrappers.Complex(roundoff);
            return ret;
        }

        public override IWrapper Visit(DoubleWrapper wrapper)
        {
            double dv = wrapper.GetPayload();
            double roundoff = dv.RoundIfCloseToInteger(NumericalTolerances.DoubleCloseToInteger);
            IWrapper ret = dv == roundoff
                ? wrapper
                : Wrappers.Double(roundoff);
            return ret;
        }
    }
}
