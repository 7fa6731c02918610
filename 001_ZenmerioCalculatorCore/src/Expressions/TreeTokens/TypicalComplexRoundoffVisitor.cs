/*
 * Rounds only complex values that lie near integers, like the matrix roundoff. Doubles fall to the
 * base class and pass through unchanged.
 */
using System.Numerics;
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class TypicalComplexRoundoffVisitor : NoRoundoffVisitor
    {
        public override IWrapper Visit(ComplexWrapper wrapper)
        {
            Complex dv = wrapper.GetPayload();
            ComplexWrapper ret;
            Complex roundoff = dv.RoundSmallPartsToIntegers(NumericalTolerances.DoubleCloseToInteger);
            // The original wrapper is kept when nothing rounds.
            ret = dv == roundoff
                ? wrapper
                : new ComplexWrapper(roundoff);
            return ret;
        }
    }
}
