using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    /// <summary>
    /// A function that takes its arguments' payloads out of their wrappers and hands them to the
    /// typed methods: Fx (double), Fz (complex), FBig (integer), Ff (fraction), FSig (significant
    /// figures), Fs (string), Fb (bool), Fl (list) for one argument; Fxx, Fzz, FBigBig, Fff, FBigf,
    /// FfBig, Fxz, Fll, Flz, Fzl for two; Fxxx for three. A method a function does not override
    /// passes the values on to a wider form (integer to fraction to double to complex), a list is
    /// taken element by element, and what no form takes gives the function's error.
    /// </summary>
    internal abstract class UnwrappingFunction : VisitingFunction
    {
        public override int MinimumNumberOfArguments => 1;

        #region One argument

        /// <summary>
        /// What a wrapper with no typed method gets: the function's error, or the error it carries.
        /// </summary>
        public virtual void DefaultVisit(IWrapper xWrapper)
        {
            EvaluationError(xWrapper);
        }

        public override void Visit(BigIntegerWrapper x) { FBig(x.GetPayload()); }
        public override void Visit(BoolWrapper x) { Fb(x.GetPayload()); }
        public override void Visit(ComplexWrapper x) { Fz(x.GetPayload()); }
        public override void Visit(DoubleWrapper x) { Fx(x.GetPayload()); }
        public override void Visit(ErrorWrapper x) { DefaultVisit(x); }
        public override void Visit(FractionWrapper x) { Ff(x.GetPayload()); }
        public override void Visit(ListWrapper x) { Fl(x); }
        public override void Visit(NullWrapper x) { DefaultVisit(x); }
        public override void Visit(SigFigDoubleWrapper x) { FSig(x.GetPayload()); }
        public override void Visit(StringWrapper x) { Fs(x.GetPayload()); }

        /// <summary>
        /// An unevaluated function or a variable is retried on its evaluation backup; without one
        /// the function stays unevaluated around it, as d/dx( takes x^2.
        /// </summary>
        public override void Visit(FunctionWrapper x) { VisitSymbolic(x); }
        public override void Visit(VariableWrapper x) { VisitSymbolic(x); }

        void VisitSymbolic(IWrapper x)
        {
            if (x.GetEvaluationBackupWithoutAttributes() == null)
                _SetResult(new UnevaluatedFunction(this, ListWrappers.FromArgs(x)));
            else
                FailedToEvaluate(x);
        }

        protected virtual void Fx(double x)
        {
            Fz(new Complex(x, 0));
        }

        protected virtual void Fz(Complex z)
        {
            EvaluationError();
        }

        protected virtual void FBig(BigInteger big)
        {
            Fx((double)big);
        }

        protected virtual void Ff(Fraction<BigIntegerWrapper> f)
        {
            Fx(FractionToDouble(f));
        }

        /// <summary>
        /// Computes on the value, then gives a real result the number of significant figures
        /// GetNSigFigsForResult chooses.
        /// </summary>
        protected virtual void FSig(SigFigDouble x)
        {
            Fx(x.Value);
            ApplySigFigs(x, null);
        }

        protected virtual void Fs(string s)
        {
            EvaluationError(new StringWrapper(s, false));
        }

        protected virtual void Fb(bool b)
        {
            EvaluationError();
        }

        /// <summary>
        /// A list is taken element by element, e.g. f({1, 4}) gives {f(1), f(4)}.
        /// </summary>
        protected virtual void Fl(ListWrapper list)
        {
            var ret = new ListWrapper();
            foreach (var element in list)
            {
                var result = F1(element);
                ret.Add(result.CloneIWrapper());
            }
            _Result = ret;
        }

        protected virtual int GetNSigFigsForResult(SigFigDouble x, double output)
        {
            return x.SigFigs;
        }

        protected virtual int GetNSigFigsForResult(SigFigDouble x, SigFigDouble y, double output)
        {
            return System.Math.Min(x.SigFigs, y.SigFigs);
        }

        #endregion

        #region Two arguments

        public override IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y)
        {
            return F2(x, y);
        }

        /// <summary>
        /// Dispatches on both wrappers' types; errors come back first, lists before scalars, exact
        /// numbers before doubles, doubles before complex numbers.
        /// </summary>
        public virtual IWrapper F2(IWrapper x, IWrapper y)
        {
            if (x.IsError() || y.IsError())
            {
                EvaluationError(x, y);
                return GetResult();
            }
            var xList = x as ListWrapper;
            var yList = y as ListWrapper;
            if (xList != null && yList != null)
            {
                Fll(xList, yList);
            }
            else if (xList != null)
            {
                if (y is Wrapper yScalar) Flz(xList, yScalar); else EvaluationError(x, y);
            }
            else if (yList != null)
            {
                if (x is Wrapper xScalar) Fzl(xScalar, yList); else EvaluationError(x, y);
            }
            else if (x is FunctionWrapper || y is FunctionWrapper || x is VariableWrapper || y is VariableWrapper)
            {
                F2FromBackups(x, y);
            }
            else if (x is SigFigDoubleWrapper || y is SigFigDoubleWrapper)
            {
                F2SigFigs(x, y);
            }
            else if (x is BigIntegerWrapper xBig && y is BigIntegerWrapper yBig)
            {
                FBigBig(xBig.GetPayload(), yBig.GetPayload());
            }
            else if (x is BigIntegerWrapper xBig2 && y is FractionWrapper yFraction)
            {
                FBigf(xBig2.GetPayload(), yFraction.GetPayload());
            }
            else if (x is FractionWrapper xFraction && y is BigIntegerWrapper yBig2)
            {
                FfBig(xFraction.GetPayload(), yBig2.GetPayload());
            }
            else if (x is FractionWrapper xFraction2 && y is FractionWrapper yFraction2)
            {
                Fff(xFraction2.GetPayload(), yFraction2.GetPayload());
            }
            else if (IsRealWrapper(x) && IsRealWrapper(y))
            {
                Fxx(x.DoublePayload, y.DoublePayload);
            }
            else if (IsRealWrapper(x) && IsNumber(y))
            {
                Fxz(x.DoublePayload, y.ComplexPayload);
            }
            else if (IsNumber(x) && IsNumber(y))
            {
                Fzz(x.ComplexPayload, y.ComplexPayload);
            }
            else
            {
                _SetError(ErrorMessages.WrongTypes(this, x, y));
            }
            return GetResult();
        }

        /// <summary>
        /// True when the imaginary part is exactly zero.
        /// </summary>
        protected static bool IsReal(Complex z)
        {
            return z.Imaginary == 0;
        }

        private static bool IsRealWrapper(IWrapper w)
        {
            return w is DoubleWrapper || w is BigIntegerWrapper || w is FractionWrapper;
        }

        private static bool IsNumber(IWrapper w)
        {
            return IsRealWrapper(w) || w is ComplexWrapper;
        }

        /// <summary>
        /// Retries on the evaluation backups of unevaluated arguments; without one the function stays
        /// unevaluated around them.
        /// </summary>
        private void F2FromBackups(IWrapper x, IWrapper y)
        {
            var x2 = (x is FunctionWrapper || x is VariableWrapper) ? x.GetEvaluationBackupWithoutAttributes() : x;
            var y2 = (y is FunctionWrapper || y is VariableWrapper) ? y.GetEvaluationBackupWithoutAttributes() : y;
            if (x2 == null || y2 == null)
            {
                _SetResult(new UnevaluatedFunction(this, ListWrappers.FromArgs(x, y)));
                return;
            }
            F2(x2, y2);
        }

        /// <summary>
        /// Computes on the values; an exact operand counts as having all figures significant.
        /// </summary>
        private void F2SigFigs(IWrapper x, IWrapper y)
        {
            var xSig = x.SigFigDoublePayload ?? new SigFigDouble(x.DoublePayload);
            var ySig = y.SigFigDoublePayload ?? new SigFigDouble(y.DoublePayload);
            Fxx(xSig.Value, ySig.Value);
            ApplySigFigs(xSig, ySig);
        }

        private void ApplySigFigs(SigFigDouble x, SigFigDouble y)
        {
            if (GetResult() is DoubleWrapper doubleResult)
            {
                var output = doubleResult.GetPayload();
                var sigFigs = y == null ? GetNSigFigsForResult(x, output) : GetNSigFigsForResult(x, y, output);
                _SetResult(output, sigFigs);
            }
        }

        protected virtual void Fxx(double x, double y)
        {
            Fzz(new Complex(x, 0), new Complex(y, 0));
        }

        protected virtual void Fxz(double x, Complex y)
        {
            Fzz(new Complex(x, 0), y);
        }

        protected virtual void Fzz(Complex x, Complex y)
        {
            EvaluationError();
        }

        public virtual void FBigBig(BigInteger x, BigInteger y)
        {
            Fff(ToFraction(x), ToFraction(y));
        }

        public virtual void FBigf(BigInteger x, Fraction<BigIntegerWrapper> y)
        {
            Fff(ToFraction(x), y);
        }

        public virtual void FfBig(Fraction<BigIntegerWrapper> x, BigInteger y)
        {
            Fff(x, ToFraction(y));
        }

        /// <summary>
        /// Takes two integers by their double values, where no exact answer exists.
        /// </summary>
        protected void FViaDouble(BigInteger x, BigInteger y)
        {
            Fxx((double)x, (double)y);
        }

        protected void FViaDouble(BigInteger x, Fraction<BigIntegerWrapper> y)
        {
            Fxx((double)x, FractionToDouble(y));
        }

        protected virtual void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y)
        {
            Fxx(FractionToDouble(x), FractionToDouble(y));
        }

        protected virtual void Fll(ListWrapper list1, ListWrapper list2)
        {
            _Result = ListListStrategies.Each.F(this, list1, list2);
        }

        protected virtual void Flz(ListWrapper list, Wrapper scalar)
        {
            _Result = ListScalarStrategies.Each.F(this, list, scalar);
        }

        protected virtual void Fzl(Wrapper scalar, ListWrapper list)
        {
            _Result = ScalarListStrategies.Each.F(this, scalar, list);
        }

        #endregion

        #region Three arguments

        /// <summary>
        /// An associative function folds its three inputs; otherwise three real numbers go to Fxxx.
        /// </summary>
        public override IWrapper F3(IEvaluationParameter parameter, IWrapper x, IWrapper y, IWrapper z)
        {
            if (!IsAssociative && IsRealWrapper(x) && IsRealWrapper(y) && IsRealWrapper(z))
            {
                Fxxx(x.DoublePayload, y.DoublePayload, z.DoublePayload);
                return GetResult();
            }
            return base.F3(parameter, x, y, z);
        }

        protected virtual void Fxxx(double x, double y, double z)
        {
            _SetResultWrapper(CreateErrorWrapper(3));
        }

        #endregion

        private static Fraction<BigIntegerWrapper> ToFraction(BigInteger x)
        {
            return new Fraction<BigIntegerWrapper>(Wrappers.BigInteger(x), Wrappers.BigInteger(1));
        }

        private static double FractionToDouble(Fraction<BigIntegerWrapper> f)
        {
            return (double)f.Numerator.GetPayload() / (double)f.Denominator.GetPayload();
        }
    }
}
