/*
 * Evaluates Bessel functions of the second kind for an order given first and a real or complex
 * point given second. Real points are widened to complex so they share the order checks in Fxz,
 * which accept only non-negative integers.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class BesselY : UnwrappingFunction
    {
        public override string FunctionName => "Bessel Y";
        public override string GetParserName()
        {
            return "BesselY";
        }
        protected override void Fz(Complex z)
        {
            var result = BesselFunctions.BesselJ(0, z);
            _SetResult(result);
        }
        
        public override int MinimumNumberOfArguments => 2;

        protected override void Fxx(double x, double y)
        {
            Fxz(x, y);
        }
        
        protected override void Fxz(double x, Complex y)
        {
            // Fractional orders fail this test; e.g. 1.5 truncates to 1 and so differs from
            // itself.
            if (x != (int) x)
            {
                _SetError("This calculator does not compute Bessel functions of non-integer order.");
                return;
            }
            if (x < 0)
            {
                _SetError("Bessel functions of negative integer order are traditionally not defined.");
                return;
            }
            var result = BesselFunctions.BesselY((int)x, y);
            _SetResult(result);
        }
        
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            // Unlike BesselJ, the point argument is also reported as possibly discontinuous.
            return ContinuityType.MaybeNotContinuous;
        }
    }
}
