/*
 * Converts a calculator value into a chosen display form through the visitor pattern.
 * OutputFormFunction gives every wrapper type a Visit that stores the value unchanged as the
 * result. Each subclass overrides only the Visit for the types it converts: doubles for DegToDMS
 * and RoundToFraction, fractions for ToDecimal. F1 simplifies the argument, passes it to the base
 * F1, and simplifies the result when ShouldSimplify is set. StringOutputForm bypasses that path by
 * overriding F1 directly.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using System;

namespace Zenmerio.Calculator.Core.Functions
{
    /// <summary>
    /// Base class for functions that convert a value into a particular output form.
    /// Values without a special conversion are passed through unchanged.
    /// </summary>
    internal abstract class OutputFormFunction : VisitingFunction, IGetFunctionName
    {
        public bool ShouldSimplify { get; private set; }
        public OutputFormFunction(bool shouldSimplify = true)
        {
            ShouldSimplify = shouldSimplify;
        }
        public override void Visit(NullWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(VariableWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(ListWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(BoolWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(BigIntegerWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(ComplexWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(DoubleWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(ErrorWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(FractionWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(SigFigDoubleWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(StringWrapper x)
        {
            _SetResultWrapper(x);
        }

        public override void Visit(FunctionWrapper x)
        {
            _SetResultWrapper(x);
        }

        /// <summary>
        /// Applies only to the output, since F1 simplifies the input regardless of this flag.
        /// </summary>
        protected IWrapper MaybeSimplify(IWrapper wrapper)
        {
            return ShouldSimplify ? wrapper.ToSimple(true) : wrapper;
        }

        /// <summary>
        /// The argument is always simplified before the base F1 handles it, and the result is
        /// simplified afterwards only when ShouldSimplify is true.
        /// </summary>
        public override IWrapper F1(IEvaluationParameter parameter, IWrapper x)
        {
            var simplified = x.ToSimple(true);
            var result = base.F1(parameter, simplified);
            return MaybeSimplify(result);
        }

        /// <summary>
        /// Reported as continuous for every input index and input count.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }

        public override int MinimumNumberOfArguments => 1;

        /// <summary>
        /// Used for stack output.
        /// </summary>
        public virtual string GetEncoding()
        {
            // Defaults to the display name, and a subclass can override it to give a different
            // stack encoding.
            return FunctionName;
        }
    }

    internal class DegToDMS : OutputFormFunction
    {
        public override string FunctionName => "Degress to DMS";
        public override string GetParserName() => "DegToDMS";
        /// <summary>
        /// Only doubles are converted, and every other type keeps the pass-through Visit. The
        /// result is a string wrapper, not a number.
        /// </summary>
        public override void Visit(DoubleWrapper x)
        {
            string ret;
            double v = x.GetPayload();
            double absV = Math.Abs(v);

            if (v == 0)
            {
                ret = "0";
            }
            else
            {
                // The cast truncates toward zero, so the sign stays on the degrees. For -1.5 this
                // gives d = -1, m = 30, s = 0, and the output reads -1°30′0…″. Between -1 and 0,
                // d is 0 and the sign is written before it: -0.5 reads -0°30′0…″.
                int d = (int) v;
                // The fractional part of the degrees times 60 gives the minutes, and m is their
                // whole part. The leftover fraction times 60 gives the seconds.
                double temp = 60.0 * (absV - Math.Abs(d));
                int m = (int) temp;
                double s = 60.0 * (temp - m);

                // Seconds below 1e-6 are shown as zero.
                if (s < 1e-6)
                {
                    s = 0;
                }

                // Seconds just under 60 are rounded up into the next minute. For 1.0166666666, the
                // minutes come to about 0.999999996, so m is 0 and s is about 59.99999976, which
                // becomes m = 1, s = 0.
                if (s > 59.999999)
                {
                    s = 0;
                    m++;
                }

                // Seconds are always written with six decimal places.
                string sS = s.DisplayString(DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(6));

                ret = $"{(v < 0 && d == 0 ? "-" : "")}{d}°{m}′{sS}″";
            }


            IWrapper wrapper = Wrappers.String(ret);
            _SetResultWrapper(wrapper);
        }

        public DegToDMS() : base(true)
        {

        }
    }

    internal class RoundToFraction : OutputFormFunction
    {
        public override string FunctionName => "To Fraction";

        public override void Visit(DoubleWrapper x)
        {
            // FromDouble may return null, in which case the double is kept unchanged through the
            // base Visit.
            LongFraction fraction = LongFraction.FromDouble(x.GetPayload());

            if (fraction is null)
            {
                base.Visit(x);
                return;
            }

            long n = fraction.GetNumerator();
            long d = fraction.GetDenominator();

            IWrapper ret = Wrappers.BigFraction(n, d, _Result);
            _SetResultWrapper(ret);
        }

        public override string GetParserName() => "RoundToFraction";

        public RoundToFraction() : base(true)
        {
        }
    }

    internal class StringOutputForm : OutputFormFunction
    {
        public StringOutputForm() : base(shouldSimplify: true)
        {

        }
        public override string FunctionName => "String output";
        public override string GetParserName() => "ToString";

        /// <summary>
        /// Replaces the inherited F1 entirely: the argument is neither simplified nor dispatched to
        /// a Visit, and the evaluation parameter is unused. The display string of x as given
        /// becomes a string wrapper, which is stored as the result and then returned.
        /// </summary>
        public override IWrapper F1(IEvaluationParameter ignored, IWrapper x)
        {
            var @out = Wrappers.String(x.GetDisplayString());
            _SetResultWrapper(@out);

            return GetResult();
        }
    }

    internal class ToDecimal : OutputFormFunction
    {
        public override string FunctionName => "ToDecimal";

        /// <summary>
        /// Only fractions are converted, into a double taken from their payload, while doubles and
        /// all other types pass through.
        /// </summary>
        public override void Visit(FractionWrapper f)
        {
            IWrapper result = Wrappers.Double(f.DoublePayload);

            _SetResultWrapper(result);
        }

        public override string GetParserName() => "ToDecimal";

        public ToDecimal() : base(shouldSimplify: true)
        {

        }
    }

}
