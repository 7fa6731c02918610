/*
 * Evaluates Bessel functions of the first kind, with the order as the first argument and the point
 * as the second. Only non-negative integer orders are accepted, and a real point is widened to
 * complex so both paths share one set of order checks.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class BesselJ : UnwrappingFunction
    {
        public override string FunctionName => "Bessel J";
        public override string GetParserName()
        {
            return "BesselJ";
        }

        public override int MinimumNumberOfArguments => 2;

        /// <summary>
        /// A lone complex input is treated as order 0.
        /// </summary>
        protected override void Fz(Complex z)
        {
            var result = BesselFunctions.BesselJ(0, z);
            _SetResult(result);
        }
        protected override void Fxx(double x, double y)
        {
            Fxz(x, y);
        }
        
        protected override void Fxz(double x, Complex y)
        {
            // Comparing with the truncated value rejects fractional orders; e.g. 2.5 fails because
            // (int)2.5 is 2.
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
            var result = BesselFunctions.BesselJ((int)x, y);
            _SetResult(result);
        }
        
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            // Only the order argument may break continuity; index 1, the point, is reported
            // continuous.
            return inputIndex == 0 ? ContinuityType.MaybeNotContinuous : ContinuityType.Continuous;
        }
    }
}
