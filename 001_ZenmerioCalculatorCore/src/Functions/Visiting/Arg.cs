/*
 * Computes the argument (angle) of a number for the calculator's function tree. Integer and
 * fraction inputs are reduced to their sign and passed to the real path. That path answers 0 for
 * positive values, π or 180 for negative ones depending on the window model's angle mode, and an
 * error for zero. Complex inputs go through the static Sz, which Cbrt also calls to get an angle
 * in radians.
 */
using System;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Arg : WindowModelVisitingFunction
    {
        private void SetZeroArgumentError()
        {
            _SetError(_ArgumentOfZeroErrorMessage);
        }
        protected override void FBig(BigInteger big)
        {
            // Only the sign matters here; for example -7 becomes Fx(-1), which yields π in radians
            // mode.
            if (big == 0)
            {
                Fx(0);
                return;
            }
            if (big > 0)
            {
                Fx(1);
                return;
            }
            Fx(-1);
        }
        
        protected override void Ff(Fraction<BigIntegerWrapper> f)
        {
            // A NaN fraction is passed on as double NaN; in Fx it fails both comparisons and so
            // also ends at the zero-argument error.
            if (f.IsNaN())
            {
                Fx(double.NaN);
                return;
            }
            if (f.IsZero())
            {
                Fx(0);
                return;
            }
            if (f.IsPositive())
            {
                Fx(1);
                return;
            }
            Fx(-1);
        }

        protected override void Fx(double x)
        {
            if (x > 0)
            {
                _SetResult(0);
                return;
            }
            if (x < 0)
            {
                if (this.GetAngleModeViaWM() == AngleMode.Degrees)
                {
                    _SetResult(180);
                    return;
                }
                _SetResult(Math.PI);
                return;
            }
            // Reached for zero and for NaN, since neither is greater or less than zero.
            SetZeroArgumentError();
        }

        public static double Sz(Complex z, AngleMode mode)
        {
            // Zero has no defined angle, so static callers get NaN; Fz reports an error before it
            // ever calls this.
            if (z == Complex.Zero)
            {
                return double.NaN;
            }
            double result;
            {
                var imag = z.Imaginary;
                var real = z.Real;
                // Atan2 gives the principal value in (−π, π]; e.g. −1+0i gives π, which becomes
                // 180 in degrees mode.
                result = Math.Atan2(imag, real);
            }
            if (mode == AngleMode.Degrees)
            {
                result = result * 180 / Math.PI;
            }
            return result;
        }
        protected override void Fz(Complex z)
        {
            if (z == Complex.Zero)
            {
                SetZeroArgumentError();
                return;
            }
            
            var resultMode = this.GetAngleModeViaWM();
            var result = Sz(z, resultMode);
            
            _SetResult(result);
        }
        private const string _ArgumentOfZeroErrorMessage = "Argument of zero is undefined";

        public override string FunctionName => "argument";
        
        public override string GetParserName()
        {
            return "Arg";
        }

        /// <summary>
        /// The result jumps at zero and across the negative real axis, so continuity is not
        /// promised.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}
