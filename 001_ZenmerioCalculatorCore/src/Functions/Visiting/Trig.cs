/*
 * Evaluates the calculator's trigonometric, hyperbolic and inverse functions on real and complex
 * arguments, and builds symbolic derivative trees for the ones that have them. Each class has a
 * real path, Fx, and a complex path, Fz. A real input whose answer is not real, such as asin(2),
 * is forwarded from Fx to Fz. A real value that reaches Fz is sent back to Fx where a class checks
 * for this, so results stay real when they can. The circular functions share TrigFunction, which
 * reads the angle mode from the window model's settings and converts angles between radians and
 * that mode, while the hyperbolic functions take plain numbers.
 */
using System;
using System.Numerics;
using MathNet.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;
using static Zenmerio.Common.ComplexAdditions;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    /// <summary>
    /// Derivative not implemented.
    /// </summary>
    internal class ACosh : UnwrappingFunction {

        public override string FunctionName {
            get {
                return "inverse hyperbolic cosine";
            }
        }

        public override string GetParserName() {
            return "aCosh";
        }

        /// <summary>
        /// Real input is widened to Complex and sent to Fz, so values below 1, outside the real
        /// domain of the inverse hyperbolic cosine, come back as complex results instead of
        /// failing.
        /// </summary>
        protected override void Fx(double x) {
            Fz(x);
        }

        /// <summary>
        /// No angle-mode conversion happens here, and the class derives from UnwrappingFunction
        /// rather than TrigFunction.
        /// </summary>
        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Trig.Acosh(z);
            _SetResult(result);
        }
    }
    /// <summary>
    /// Derivative not implemented.
    /// </summary>
    internal class ACoth : UnwrappingFunction {

        public override string FunctionName {
            get {
                return "inverse hyperbolic cotangent";
            }
        }

        public override string GetParserName() {
            return "aCoth";
        }

        /// <summary>
        /// Every real argument takes the complex path. For |x| &lt; 1 the inverse hyperbolic
        /// cotangent is not real, so 0.5, for example, gives a result with a nonzero imaginary
        /// part.
        /// </summary>
        protected override void Fx(double x) {
            Fz(x);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Trig.Acoth(z);
            _SetResult(result);
        }
    }

    /// <summary>
    /// Derivative not implemented.
    /// </summary>
    internal class ACsch : UnwrappingFunction {

        public override string FunctionName {
            get {
                return "inverse hyperbolic cosecant";
            }
        }

        public override string GetParserName() {
            return "aCsch";
        }

        /// <summary>
        /// Real input goes to Fz unconditionally. Zero is passed straight to Trig.Acsch with no
        /// special case here, unlike ACsc and ASec, which catch zero themselves.
        /// </summary>
        protected override void Fx(double x) {
            Fz(x);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Trig.Acsch(z);
            _SetResult(result);
        }
    }
    /// <summary>
    /// Derivative not implemented.
    /// </summary>
    internal class ASech : UnwrappingFunction {

        public override string FunctionName {
            get {
                return "inverse hyperbolic secant";
            }
        }

        public override string GetParserName() {
            return "aSech";
        }

        /// <summary>
        /// The real inverse hyperbolic secant exists only on (0, 1], so forwarding every real value
        /// to Fz lets inputs like 2 or -1 produce complex results.
        /// </summary>
        protected override void Fx(double x) {
            Fz(x);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Trig.Asech(z);
            _SetResult(result);
        }
    }

    /// <summary>
    /// Derivative not implemented.
    /// </summary>
    internal class ASinh : UnwrappingFunction {

        public override string FunctionName {
            get {
                return "inverse hyperbolic sine";
            }
        }

        public override string GetParserName() {
            return "aSinh";
        }

        /// <summary>
        /// asinh is real for every real x, yet reals still go through the complex Trig.Asinh, so a
        /// real input comes back as a Complex value passed to _SetResult.
        /// </summary>
        protected override void Fx(double x) {
            Fz(x);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Trig.Asinh(z);
            _SetResult(result);
        }
    }
    /// <summary>
    /// Derivative not implemented.
    /// </summary>
    internal class ATanh : UnwrappingFunction {

        public override string FunctionName {
            get {
                return "inverse hyperbolic tangent";
            }
        }

        public override string GetParserName() {
            return "aTanh";
        }

        /// <summary>
        /// A real input outside (-1, 1), such as 2, has no real inverse hyperbolic tangent, and
        /// going through Fz gives the complex value instead.
        /// </summary>
        protected override void Fx(double x) {
            Fz(x);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Trig.Atanh(z);
            _SetResult(result);
        }
    }

    internal class Sech : UnwrappingFunction {

        /// <summary>
        /// Real arguments use the dedicated real implementation, which keeps the result a double;
        /// complex input goes to Fz.
        /// </summary>
        protected override void Fx(double x) {
            double result = FunctionImplementations.sech(x);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Computes sech as 1 / cosh(z). Despite its name, the variable holding cosh(z) is the
            // divisor.
            Complex numerator = Complex.Cosh(z);
            Complex result = Complex.One / numerator;
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "hyperbolic secant";
            }
        }

        public override string GetParserName() {
            return "sech";
        }

        /// <summary>
        /// Builds -tanh(u)·sech(u), the derivative of sech(u), as a tree of wrappers, with arg as
        /// the argument of both functions.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            return FunctionWrappers.Negate(
                FunctionWrappers.Product(
                    FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Tanh(), arg),
                    FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Sech(), arg)
                )
            );
        }
    }
    internal class Sinh : UnwrappingFunction {

        protected override void Fx(double x) {
            double result = FunctionImplementations.sinh(x);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Complex.Sinh(z);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "hyperbolic sine";
            }
        }

        public override string GetParserName() {
            return "sinh";
        }

        /// <summary>
        /// The derivative of sinh(u) is cosh(u), built by looking up the Cosh function and applying
        /// it to arg.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            return FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Cosh(), arg);
        }

        /// <summary>
        /// Reports continuity for every input index, since sinh is defined and smooth on all real
        /// and complex numbers.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }
    }
    internal class Tanh : UnwrappingFunction {

        protected override void Fx(double x) {
            double result = FunctionImplementations.tanh(x);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            Complex result = Complex.Tanh(z);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "hyperbolic tangent";
            }
        }

        public override string GetParserName() {
            return "tanh";
        }

        /// <summary>
        /// Builds sech²(u), the derivative of tanh(u), as the square of a Sech node on arg.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            return FunctionWrappers.Square(
                FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Sech(), arg)
            );
        }
    }
    /// <summary>
    /// Base of the circular functions. It supplies the angle-mode lookup and the conversions
    /// between radians and the user's unit, and sets the minimum argument count.
    /// </summary>
    internal abstract class TrigFunction : WindowModelVisitingFunction, IGetWindowModel {
        public TrigFunction() {
        }
        /// <summary>
        /// Reads the angle mode from the settings reached through the window model. If no settings
        /// are found, the null-conditional chain falls back to Radians, so a function without
        /// settings behaves as in radian mode.
        /// </summary>
        public AngleMode GetAngleMode() {
            return IGetWindowModelPublicAdditions.GetSettingsViaWM(this)?.AngleMode ?? AngleMode.Radians;
        }
        /// <summary>
        /// Picks one of two real implementations by angle mode. Any mode other than Radians takes
        /// the degrees function through the default branch, unlike the conversion helpers below,
        /// which throw for unknown modes. For example, in Degrees mode Sin passes 30 to SinDegrees,
        /// and in Radians mode to SinRadians.
        /// </summary>
        public double TrigFunctionRadiansOrDegrees(double x, Func<double, double> trigRadians, Func<double, double> trigDegrees) {
            double output;
            switch (GetAngleMode()) {
                case AngleMode.Radians:
                    output = trigRadians(x);
                    break;
                default:
                    output = trigDegrees(x);
                    break;
            }
            return output;
        }
        /// <summary>
        /// Converts a radian result, such as one from Complex.Acos, into the unit of the current
        /// angle mode. The inverse functions call this after computing in radians.
        /// </summary>
        public Complex radToSettings(Complex radians) {
            return StaticRadToSettings(radians, this);
        }
        /// <summary>
        /// Static so that it can convert for any IGetWindowModel, not only a TrigFunction. Radians
        /// returns the input unchanged, Degrees goes through radToDeg, and any other mode throws
        /// BreakingException. Reading the mode repeats GetAngleMode's logic, including the Radians
        /// fallback when no settings exist.
        /// </summary>
        public static Complex StaticRadToSettings(Complex radians, IGetWindowModel getWindowModel) {
            AngleMode angleMode = IGetWindowModelPublicAdditions.GetSettingsViaWM(getWindowModel)?.AngleMode ?? AngleMode.Radians;
            switch (angleMode) {
                case AngleMode.Radians:
                    return radians;
                case AngleMode.Degrees:
                    return FunctionImplementations.radToDeg(radians);
                default:
                    throw new BreakingException();
            }
        }
        /// <summary>
        /// The reverse of radToSettings: an angle given in the user's unit is turned into radians
        /// before the System.Numerics trig functions, which expect radians, are applied. Unknown
        /// modes throw, as in StaticRadToSettings.
        /// </summary>
        public Complex SettingsToRad(Complex angleInSettingsUnits) {
            AngleMode angleMode = GetAngleMode();
            switch (angleMode) {
                case AngleMode.Radians:
                    return angleInSettingsUnits;
                case AngleMode.Degrees:
                    return FunctionImplementations.degToRad(angleInSettingsUnits);
                default:
                    throw new BreakingException();
            }
        }
        public override int MinimumNumberOfArguments {
            get {
                return 1;
            }
        }
    }

    /// <summary>
    /// y = acos(x)
    /// </summary>
    internal class ACos : TrigFunction {
        /// <summary>
        /// Real acos exists only for |x| ≤ 1, so those values use the real implementation in the
        /// current angle mode. Larger magnitudes, such as 2, go to Fz for a complex answer.
        /// </summary>
        protected override void Fx(double x) {
            bool useReal = Math.Abs(x) <= 1;
            if (useReal) {
                Func<double, double> trigRadians = FunctionImplementations.acosRadians;
                Func<double, double> trigDegrees = FunctionImplementations.acosDegrees;
                double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
                _SetResult(result);
            } else {
                Fz(x);
            }
        }

        protected override void Fz(System.Numerics.Complex z) {
            // A real z within [-1, 1] belongs to the real path. Fx forwards to Fz only when |x| >
            // 1, so sending such a value back cannot loop, and the breakpoint marks that this
            // route is not expected.
            if (IsReal(z) && Math.Abs(z.Real) <= 1) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                Fx(z.Real);
                return;
            }


            // Complex.Acos returns radians, which radToSettings converts to the current angle
            // mode.
            Complex radians = Complex.Acos(z);
            Complex result = radToSettings(radians);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "arc cosine";
            }
        }

        public override string GetParserName() {
            return "aCos";
        }

        /// <summary>
        /// Flagged as maybe not continuous: the real domain ends at ±1, and beyond that Fx switches
        /// to the complex path.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// Builds -1 / sqrt(1 - u²), the derivative of acos(u). The variable minusArgSquared holds
        /// 1 - u².
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            var negOne = Wrappers.BigInteger(-1);
            var minusArgSquared = FunctionWrappers.Minus(Wrappers.One, FunctionWrappers.Square(arg));
            return FunctionWrappers.Divide(
                negOne,
                FunctionWrappers.SquareRoot(minusArgSquared)
            );
        }
    }
    /// <summary>
    /// y = acot(x)
    /// </summary>
    internal class ACot : TrigFunction {

        /// <summary>
        /// acot is real for all real x, so there is no domain check and no complex fallback on this
        /// path.
        /// </summary>
        protected override void Fx(double x) {
            Func<double, double> trigRadians = FunctionImplementations.acotRadians;
            Func<double, double> trigDegrees = FunctionImplementations.acotDegrees;
            double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
            _SetResult(result);
        }

        /// <summary>
        /// Uses acot(z) = atan(1/z), computed in radians and then converted to the angle mode.
        /// </summary>
        protected override void Fz(System.Numerics.Complex z) {
            Complex radians = Complex.Atan(1/z);
            Complex result = radToSettings(radians);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "arc cotangent";
            }
        }

        public override string GetParserName() {
            return "aCot";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }

        /// <summary>
        /// Builds -1 / (1 + u²), the derivative of acot(u).
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            var negOne = Wrappers.BigInteger(-1);
            var argSquared = FunctionWrappers.Square(arg);
            return FunctionWrappers.Divide(
                negOne,
                FunctionWrappers.Sum(Wrappers.One, argSquared)
            );
        }
    }
    /// <summary>
    /// y = acsc(x)
    /// </summary>
    internal class ACsc : TrigFunction {
        /// <summary>
        /// The real arc cosecant exists only for |x| ≥ 1. Values in (-1, 1), zero included, are
        /// handed to Fz, which returns NaN for zero and a complex value otherwise; 0.5, for
        /// example, becomes asin(2).
        /// </summary>
        protected override void Fx(double x) {
            bool useReal = Math.Abs(x) >= 1;
            if (useReal) {
                Func<double, double> trigRadians = FunctionImplementations.acscRadians;
                Func<double, double> trigDegrees = FunctionImplementations.acscDegrees;
                double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
                _SetResult(result);
            } else {
                Fz(x);
            }
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Checked before 1 / z below, so zero never reaches the division.
            if (z == 0) {
                // then the input is out of domain
                _SetResult(ComplexAdditions.NaN);
                return;
            }

            // Real values with |z| >= 1 belong to the real formula in Fx. Fx calls Fz only for
            // |x| < 1, so this cannot recurse.
            if (IsReal(z) && Math.Abs(z.Real) >= 1) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                Fx(z.Real);
                return;
            }

            // acsc(z) = asin(1/z) in radians, then converted to the current angle mode. For
            // example, z = 0.5 gives Complex.Asin(2).
            Complex radians = Complex.Asin(1 / z);
            Complex result = radToSettings(radians);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "arc cosecant";
            }
        }

        public override string GetParserName() {
            return "aCsc";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// Builds -1 / (|u|·sqrt(u² - 1)), the derivative of acsc(u). The absolute value comes from
        /// the Abs function lookup.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            var negOne = Wrappers.BigInteger(-1);
            var argSquared = FunctionWrappers.Square(arg);
            return FunctionWrappers.Divide(
                negOne,
                FunctionWrappers.Product(
                    FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Abs(), arg),
                    FunctionWrappers.SquareRoot(
                        FunctionWrappers.Minus(
                            argSquared,
                            Wrappers.One
                        )
                    )
                )
            );
        }
    }
    /// <summary>
    /// y = asec(x)
    /// </summary>
    internal class ASec : TrigFunction {
        /// <summary>
        /// Same domain split as ACsc: |x| ≥ 1 stays real, while x = 0.5, for example, goes to Fz
        /// and yields acos(2), which is complex.
        /// </summary>
        protected override void Fx(double x) {
            bool useReal = Math.Abs(x) >= 1;
            if (useReal) {
                Func<double, double> trigRadians = FunctionImplementations.asecRadians;
                Func<double, double> trigDegrees = FunctionImplementations.asecDegrees;
                double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
                _SetResult(result);
            } else {
                Fz(x);
            }
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Handled before 1 / z, so the division below never sees zero.
            if (z == 0) {
                // then the input is out of domain
                _SetResult(ComplexAdditions.NaN);
                return;
            }

            // Fx sends only |x| < 1 here, so a real value with |x| ≥ 1 arriving from another
            // caller returns to the real path without recursing again.
            if (IsReal(z) && Math.Abs(z.Real) >= 1) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                Fx(z.Real);
                return;
            }
            

            // asec(z) = acos(1/z) in radians, then converted to the current angle mode.
            Complex radians = Complex.Acos(1 / z);
            Complex result = radToSettings(radians);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "arc secant";
            }
        }

        public override string GetParserName() {
            return "aSec";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// Builds 1 / (|u|·sqrt(u² - 1)), the derivative of asec(u), which differs from ACsc's only
        /// in sign.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            var one = Wrappers.One;
            var argSquared = FunctionWrappers.Square(arg);
            return FunctionWrappers.Divide(
                one,
                FunctionWrappers.Product(
                    FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Abs(), arg),
                    FunctionWrappers.SquareRoot(
                        FunctionWrappers.Minus(
                            argSquared,
                            Wrappers.One
                        )
                    )
                )
            );
        }
    }
    /// <summary>
    /// y = asin(x)
    /// </summary>
    internal class ASin : TrigFunction {
        /// <summary>
        /// Real asin exists only on [-1, 1]. For instance, 0.5 stays real, while 2 is sent to Fz
        /// for a complex result.
        /// </summary>
        protected override void Fx(double x) {
            bool useReal = Math.Abs(x) <= 1;
            if (useReal) {
                Func<double, double> trigRadians = FunctionImplementations.asinRadians;
                Func<double, double> trigDegrees = FunctionImplementations.asinDegrees;
                double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
                _SetResult(result);
            } else {
                Fz(x);
            }
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Same guard as ACos: real values within [-1, 1] go back to Fx, which then takes its
            // real branch, so no loop occurs.
            if (IsReal(z) && Math.Abs(z.Real) <= 1) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                Fx(z.Real);
                return;
            }
            Complex radians = Complex.Asin(z);
            Complex result = radToSettings(radians);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "arc sine";
            }
        }

        public override string GetParserName() {
            return "aSin";
        }

        /// <summary>
        /// Builds 1 / sqrt(1 - u²), the derivative of asin(u). The same One wrapper serves as the
        /// numerator and inside the subtraction.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            var one = Wrappers.One;
            var argSquared = FunctionWrappers.Square(arg);
            return FunctionWrappers.Divide(
                one,
                FunctionWrappers.SquareRoot(
                    FunctionWrappers.Minus(
                        one,
                        argSquared
                    )
                )
            );
        }
    }
    /// <summary>
    /// y = atan(x)
    /// </summary>
    internal class ATan : TrigFunction {
        /// <summary>
        /// atan is real on every real input, so no domain split is needed.
        /// </summary>
        protected override void Fx(double x) {
            Func<double, double> trigRadians = FunctionImplementations.atanRadians;
            Func<double, double> trigDegrees = FunctionImplementations.atanDegrees;
            double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Computed in radians by Complex.Atan, then converted to the current angle mode.
            Complex radians = Complex.Atan(z);
            Complex result = radToSettings(radians);
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "arc tangent";
            }
        }

        public override string GetParserName() {
            return "aTan";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }

        /// <summary>
        /// Builds 1 / (1 + u²), the derivative of atan(u).
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            var one = Wrappers.One;
            var argSquared = FunctionWrappers.Square(arg);
            return FunctionWrappers.Divide(
                one,
                FunctionWrappers.Sum(
                    one,
                    argSquared
                )
            );
        }
    }
    /// <summary>
    /// y = sec(x)
    /// </summary>
    internal class Sec : TrigFunction {
        /// <summary>
        /// Real input is evaluated by the mode-specific real implementation, so the result stays a
        /// double.
        /// </summary>
        protected override void Fx(double x) {
            Func<double, double> trigRadians = FunctionImplementations.SecRadians;
            Func<double, double> trigDegrees = FunctionImplementations.SecantDegrees;
            double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Real z goes back to the real path, which handles the angle mode itself, so only
            // non-real values are converted with SettingsToRad.
            if (IsReal(z)) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                Fx(z.Real);
                return;
            }
            // The angle is converted to radians first because Complex.Cos expects radians; the
            // secant is then 1 / cos.
            Complex cosine = Complex.Cos(SettingsToRad(z));
            Complex sec = Complex.One / cosine;
            _SetResult(sec);
        }

        public override string FunctionName {
            get {
                return "secant";
            }
        }

        public override string GetParserName() {
            return "sec";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// Builds tan(u)·sec(u), the derivative of sec(u).
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            return FunctionWrappers.Product(
                FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Tan(), arg),
                FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Sec(), arg)
            );
        }

        /// <summary>
        /// Returns true, as Sin and Tan do. Among the classes here, only these three override
        /// ContainsTrig.
        /// </summary>
        public override bool ContainsTrig() {
            return true;
        }
    }
    /// <summary>
    /// y = sin(x)
    /// </summary>
    internal class Sin : TrigFunction {
        /// <summary>
        /// Builds cos(u), the derivative of sin(u), from the Cos lookup applied to arg.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            IWrapperFunction cos = FunctionLookups.Cos();
            return FunctionWrappers.FromFunctionAndArgs(cos, arg);
        }

        /// <summary>
        /// Lets a caller evaluate sine outside expression evaluation. The window model is set first
        /// so that GetAngleMode, called inside TrigFunctionRadiansOrDegrees, reads that model's
        /// angle mode.
        /// </summary>
        public double GetSin(double x, IGetWindowModel getModel) {
            this.SetWindowModel(getModel);
            var r = FunctionImplementations.SinRadians;
            var d = FunctionImplementations.SinDegrees;
            return TrigFunctionRadiansOrDegrees(x, r, d);
        }

        protected override void Fx(double x) {
            Func<double, double> trigRadians = FunctionImplementations.SinRadians;
            Func<double, double> trigDegrees = FunctionImplementations.SinDegrees;
            var result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Real input returns to Fx so that it yields a real double. Unlike Sec and Tan, this
            // route carries no breakpoint.
            if (IsReal(z)) {
                Fx(z.Real);
                return;
            }

            // The angle is converted to radians before Complex.Sin, which works in radians.
            Complex result = Complex.Sin(SettingsToRad(z));
            _SetResult(result);
        }

        /// <summary>
        /// Sums four terms for the result's significant-figure count: the output's order of
        /// magnitude, plus one, a mode-dependent adjustment from GetDeltaSigFigs, and the exponent
        /// of the input's last significant digit. For example, orderOfValue -1, adjustment 0 and
        /// inputGoodDigits -2 give -1 + 1 + 0 - 2 = -2.
        /// </summary>
        protected override int GetNSigFigsForResult(SigFigDouble x, double output) {
            int inputGoodDigits = x.GetExponentOfLastSignificantDigit();
            double _ = x.Value;
            int orderOfValue = DoubleAdditions.OrderOfMagnitude(output, 10);
            int settingToSigFigs = GetAngleMode().GetDeltaSigFigs();
            int totalGoodDigits = orderOfValue + 1 + settingToSigFigs + inputGoodDigits;
            return totalGoodDigits;
        }

        public override string FunctionName {
            get {
                return "sine";
            }
        }

        public override string GetParserName() {
            return "sin";
        }

        /// <summary>
        /// Reports continuity for every input index.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }

        public override bool ContainsTrig() {
            return true;
        }
    }
    /// <summary>
    /// y = tan(x)
    /// </summary>
    internal class Tan : TrigFunction {
        /// <summary>
        /// Same pattern as Sin.GetSin: the window model is set before the mode-dependent
        /// evaluation, so the chosen angle unit matches that model.
        /// </summary>
        public double GetTan(double x, IGetWindowModel getModel) {
            this.SetWindowModel(getModel);
            Func<double, double> trigRadians = FunctionImplementations.TanRadians;
            Func<double, double> trigDegrees = FunctionImplementations.TanDegrees;
            return TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
        }

        protected override void Fx(double x) {
            Func<double, double> trigRadians = FunctionImplementations.TanRadians;
            Func<double, double> trigDegrees = FunctionImplementations.TanDegrees;
            double result = TrigFunctionRadiansOrDegrees(x, trigRadians, trigDegrees);
            _SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            // Real z is sent back to Fx, and the breakpoint flags the route. Fx never calls Fz, so
            // this cannot loop.
            if (IsReal(z)) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                Fx(z.Real);
                return;
            }
            // The complex angle is converted to radians, then passed to Complex.Tan.
            Complex result = Complex.Tan(SettingsToRad(z));
            _SetResult(result);
        }

        public override string FunctionName {
            get {
                return "tangent";
            }
        }

        public override string GetParserName() {
            return "tan";
        }

        /// <summary>
        /// Maybe not continuous, since tan has poles on the real line.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }

        /// <summary>
        /// Builds sec²(u), the derivative of tan(u), as the square of a Sec node.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg) {
            return FunctionWrappers.Square(
                FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Sec(), arg)
            );
        }

        public override bool ContainsTrig() {
            return true;
        }
    }
}
