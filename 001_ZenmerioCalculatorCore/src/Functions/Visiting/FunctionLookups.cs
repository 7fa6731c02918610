/*
 * Maps function names typed in expressions to calculator function objects, and turns a named call
 * plus its argument delegates into one evaluation delegate. FunctionNamed lowercases the name and
 * tries a fixed switch of built-in names. It then tries derivative names of the form d/dx, then
 * user equation functions, then statistics functions, and callers treat a null result as an
 * unknown name. EvaluateFunction resolves the name, applies the window model to the function, and
 * hands it to EvaluateNonNullFunction, which picks the zero-, one-, two- or three-argument entry
 * point by counting arguments. Most factory methods construct a new function object on each call,
 * so function state is not carried from one lookup to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    /// <summary>
    /// Static catalogue of built-in functions: one factory method per function, plus the name-based
    /// lookup and the code that builds evaluation delegates. The switch in FunctionNamed calls
    /// these factories, so changing what a factory returns changes what every matching parser name
    /// resolves to.
    /// </summary>
    class FunctionLookups
    {
        public static int ErfFetchCount = 0;

        /// <summary>
        /// Like most factories here, returns a freshly constructed instance, so EvaluateFunction
        /// can call ApplyWindowModel on the result without touching objects obtained by other
        /// lookups.
        /// </summary>
        public static Abs Abs()
        {
            return new Abs();
        }

        public static ACos ACos()
        {
            return new ACos();
        }

        public static ACosh ACosh()
        {
            return new ACosh();
        }

        public static ACot ACot()
        {
            return new ACot();
        }

        public static ACoth ACoth()
        {
            return new ACoth();
        }

        public static ACsc ACsc()
        {
            return new ACsc();
        }

        public static ACsch ACsch()
        {
            return new ACsch();
        }

        public static Arg Arg()
        {
            return new Arg();
        }

        public static ASec ASec()
        {
            return new ASec();
        }

        public static ASech ASech()
        {
            return new ASech();
        }

        public static ASin ASin()
        {
            return new ASin();
        }

        public static ASinh ASinh()
        {
            return new ASinh();
        }

        public static ATan ATan()
        {
            return new ATan();
        }

        public static ATanh ATanh()
        {
            return new ATanh();
        }

        /// <summary>
        /// Named for the operation but returns Plus; FunctionNamed reaches it through the name
        /// "plus".
        /// </summary>
        public static Plus Addition()
        {
            return new Plus();
        }

        public static Bell Bell()
        {
            return new Bell();
        }

        public static BesselJ BesselJ()
        {
            return new BesselJ();
        }

        /// <summary>
        /// The fixed-order variants all use BesselJFixedOrder, differing only in the order (0, 1 or
        /// 2) and the display label passed to its constructor.
        /// </summary>
        public static BesselJFixedOrder BesselJ0()
        {
            return new BesselJFixedOrder(0, "Bessel J_0");
        }

        public static BesselJFixedOrder BesselJ1()
        {
            return new BesselJFixedOrder(1, "Bessel J_1");
        }

        public static BesselJFixedOrder BesselJ2()
        {
            return new BesselJFixedOrder(2, "Bessel J_2");
        }

        public static BesselY BesselY()
        {
            return new BesselY();
        }

        /// <summary>
        /// Same pattern as the J variants: one BesselYFixedOrder class, given order 0, 1 or 2 and
        /// its label.
        /// </summary>
        public static BesselYFixedOrder BesselY0()
        {
            return new BesselYFixedOrder(0, "Bessel Y_0");
        }

        public static BesselYFixedOrder BesselY1()
        {
            return new BesselYFixedOrder(1, "Bessel Y_1");
        }

        public static BesselYFixedOrder BesselY2()
        {
            return new BesselYFixedOrder(2, "Bessel Y_2");
        }

        public static Cbrt Cbrt()
        {
            return new Cbrt();
        }

        public static CheckError CheckError()
        {
            return new CheckError();
        }

        public static CholeskyFactorization CholeskyFactorization()
        {
            return new CholeskyFactorization();
        }

        public static Comb Comb()
        {
            return new Comb();
        }

        public static ComplexBuilder ComplexBuilder()
        {
            return new ComplexBuilder();
        }

        public static Conj Conj()
        {
            return new Conj();
        }

        public static ConjugateTranspose ConjugateTranspose()
        {
            return new ConjugateTranspose();
        }

        public static Cos Cos()
        {
            return new Cos();
        }

        public static Cosh Cosh()
        {
            return new Cosh();
        }

        public static Cot Cot()
        {
            return new Cot();
        }

        public static Coth Coth()
        {
            return new Coth();
        }

        public static CrossProduct CrossProduct()
        {
            return new CrossProduct();
        }

        public static Csc Csc()
        {
            return new Csc();
        }

        public static Csch Csch()
        {
            return new Csch();
        }

        public static CSoundInAir CSoundInAir()
        {
            return new CSoundInAir();
        }

        public static CumNormDist CumNormDist()
        {
            return new CumNormDist();
        }

        public static DegToDMS DegToDMS()
        {
            return new DegToDMS();
        }

        public static DegToRad DegToRad()
        {
            return new DegToRad();
        }

        public static Determinant Determinant()
        {
            return new Determinant();
        }

        /// <summary>
        /// Returns Divide; FunctionNamed maps the name "divide" here.
        /// </summary>
        public static Divide Division()
        {
            return new Divide();
        }

        public static D6Exactly D6Exactly()
        {
            return new D6Exactly();
        }

        public static DExactly DExactly()
        {
            return new DExactly();
        }

        public static DAtLeast DAtLeast()
        {
            return new DAtLeast();
        } 

        public static D6AtLeast D6AtLeast()
        {
            return new D6AtLeast();
        }

        public static DMSToDeg DMSToDeg()
        {
            return new DMSToDeg();
        }

        public static DotProduct DotProduct()
        {
            return new DotProduct();
        }

        public static Eigenvalues Eigenvalues()
        {
            return new Eigenvalues();
        }

        public static EigenVectors Eigenvectors()
        {
            return new EigenVectors();
        }

        public static Equal Equal()
        {
            return new Equal();
        }

        public static Erf Erf()
        {
            return new Erf();
        }

        public static Error Error()
        {
            return new Error();
        }

        public static Fact Fact()
        {
            return new Fact();
        }

        public static FactLn FactLn()
        {
            return new FactLn();
        }

        public static FrobeniusNorm FrobeniusNorm()
        {
            return new FrobeniusNorm();
        }

        public static GCD GCD()
        {
            return new GCD();
        }

        public static GEq GEq()
        {
            return new GEq();
        }

        public static GreaterThan GreaterThan()
        {
            return new GreaterThan();
        }

        /// <summary>
        /// Builds a HeldFunction around a new Times, so "heldproduct" resolves to a held form of
        /// multiplication rather than to Times itself.
        /// </summary>
        public static HeldFunction HeldProduct()
        {
            return new HeldFunction(new Times());
        }

        /// <summary>
        /// The parameterless HeldFunction, reached from the parser name "hold" rather than
        /// "heldfunction".
        /// </summary>
        public static HeldFunction HeldFunction()
        {
            return new HeldFunction();
        }

        public static Identity Identity()
        {
            return new Identity();
        }

        public static Im Im()
        {
            return new Im();
        }

        public static InfinityNorm InfinityNorm()
        {
            return new InfinityNorm();
        }

        public static InvErf InvErf()
        {
            return new InvErf();
        }

        /// <summary>
        /// Returns InverseNormal; the parser name that reaches it is "invnormal".
        /// </summary>
        public static InverseNormal InverseNormalCDF()
        {
            return new InverseNormal();
        }

        public static ISADensityKgM3 ISADensityKgM3()
        {
            return new ISADensityKgM3();
        }

        public static ISADensitySlugsFt3 ISADensitySlugsFt3()
        {
            return new ISADensitySlugsFt3();
        }

        public static ISAPressure ISAPressure()
        {
            return new ISAPressure();
        }

        public static ISATemp ISATemp()
        {
            return new ISATemp();
        }

        public static L1Norm L1Norm()
        {
            return new L1Norm();
        }

        public static L2Norm L2Norm()
        {
            return new L2Norm();
        }

        public static LCM LCM()
        {
            return new LCM();
        }

        public static LEq LEq()
        {
            return new LEq();
        }

        public static LeftEigenVectors LeftEigenvectors()
        {
            return new LeftEigenVectors();
        }

        public static LessThan LessThan()
        {
            return new LessThan();
        }

        public static LimitDomain LimitDomain()
        {
            return new LimitDomain();
        }

        public static LimitRange LimitRange()
        {
            return new LimitRange();
        }

        public static Ln Ln()
        {
            return new Ln();
        }

        /// <summary>
        /// Reached from the parser name "log", so in expressions an unqualified log resolves to
        /// Log10.
        /// </summary>
        public static Log10 Log10()
        {
            return new Log10();
        }

        public static LogBase LogBase()
        {
            return new LogBase();
        }

        public static LUFactorization LUFactorization()
        {
            return new LUFactorization();
        }

        public static MatrixOfCofactors MatrixOfCofactors()
        {
            return new MatrixOfCofactors();
        }

        public static MatrixTranspose MatrixTranspose()
        {
            return new MatrixTranspose();
        }

        public static Max Max()
        {
            return new Max();
        }

        public static Min Min()
        {
            return new Min();
        }

        public static MatrixInverse MatrixInverse()
        {
            return new MatrixInverse();
        }

        public static Mod Mod()
        {
            return new Mod();
        }

        public static ModPos ModPos()
        {
            return new ModPos();
        }

        /// <summary>
        /// Does not construct with new; it delegates to UserExpressionFunction.MysteryFunction, and
        /// both the "m" and "my" names route here.
        /// </summary>
        public static UserExpressionFunction MysteryFunction()
        {
            return UserExpressionFunction.MysteryFunction();
        }

        public static NRoot NRoot()
        {
            return new NRoot();
        }

        public static Negation Negation()
        {
            return new Negation();
        }

        public static NormVarBetween NormVarBetween()
        {
            return new NormVarBetween();
        }

        public static NotEqual NotEqual()
        {
            return new NotEqual();
        }

        public static Not Not()
        {
            return new Not();
        }

        public static PHeads PHeads()
        {
            return new PHeads();
        }

        public static PHeadsAtLeast PHeadsAtLeast()
        {
            return new PHeadsAtLeast();
        }

        public static PHeadsWeighted PHeadsWeighted()
        {
            return new PHeadsWeighted();
        }

        public static PHeadsWeightedAtLeast PHeadsWeightedAtLeast()
        {
            return new PHeadsWeightedAtLeast();
        }

        public static Perm Perm()
        {
            return new Perm();
        }

        public static Piecewise Piecewise()
        {
            return new Piecewise();
        }

        public static RadToDeg RadToDeg()
        {
            return new RadToDeg();
        }

        public static Rand Rand()
        {
            return new Rand();
        }

        public static Re Re()
        {
            return new Re();
        }

        public static Round Round()
        {
            return new Round();
        }

        public static RoundDown RoundDown()
        {
            return new RoundDown();
        }

        public static RoundUp RoundUp()
        {
            return new RoundUp();
        }

        public static RowReduce RowReduce()
        {
            return new RowReduce();
        }

        public static RrPivot RrPivot()
        {
            return new RrPivot();
        }

        public static RrStep RrStep()
        {
            return new RrStep();
        }

        public static SawtoothWave SawtoothWave()
        {
            return new SawtoothWave();
        }

        public static Sec Sec()
        {
            return new Sec();
        }

        public static Sech Sech()
        {
            return new Sech();
        }

        public static Sign Sign()
        {
            return new Sign();
        }

        public static Sin Sin()
        {
            return new Sin();
        }

        public static Sinh Sinh()
        {
            return new Sinh();
        }

        public static SingularValueDecomposition SingularValueDecomposition()
        {
            return new SingularValueDecomposition();
        }

        public static SquareWave SquareWave()
        {
            return new SquareWave();
        }

        public static Sqrt Sqrt()
        {
            return new Sqrt();
        }

        public static StringConcat StringConcat()
        {
            return new StringConcat();
        }

        public static Tan Tan()
        {
            return new Tan();
        }

        public static Tanh Tanh()
        {
            return new Tanh();
        }

        public static TriangleWave TriangleWave()
        {
            return new TriangleWave();
        }

        /// <summary>
        /// Returns Minus for the parser name "minus"; Multiplication and Addition follow the same
        /// name-to-class pattern with Times and Plus.
        /// </summary>
        public static Minus Subtraction()
        {
            return new Minus();
        }

        public static Power Power()
        {
            return new Power();
        }

        public static QRFactorization QRFactorization()
        {
            return new QRFactorization();
        }

        public static Times Multiplication()
        {
            return new Times();
        }

        public static ToDecimal ToDecimal()
        {
            return new ToDecimal();
        }

        public static RoundToFraction RoundToFraction()
        {
            return new RoundToFraction();
        }

        public static Trace Trace()
        {
            return new Trace();
        }

        /// <summary>
        /// Unlike the other factories this constructs nothing itself: it returns
        /// CalculatorOutputForms.RoundingMixedNumber, reached from both "tomixednumber" and
        /// "roundtomixednumber".
        /// </summary>
        public static IWrapperFunction RoundToMixedNumber()
        {
            return CalculatorOutputForms.RoundingMixedNumber;
        }

        /// <summary>
        /// Recognises derivative operator names of exactly four characters that start with d/d,
        /// taking the last character as the variable; "d/dx" gives Derivative("x"), while "d/dxy"
        /// (five characters) or "dx" return null so the caller keeps searching.
        /// </summary>
        private static Derivative DerivativeFunctionNamed(string name)
        {
            if (name.Length == 4 && name.StartsWithInvariant("d/d"))
            {
                // Substring(3) is the single character after d/d; because FunctionNamed lowercases
                // first, "d/dX" arrives as "d/dx" and the variable becomes "x".
                return new Derivative(name.Substring(3));
            }
            return null;
        }

        /// <summary>
        /// Resolves a name case-insensitively in fixed precedence: the switch of built-ins wins,
        /// then derivative names, then user equation functions, then statistics functions, so on
        /// this path a user equation or statistics function sharing a built-in name is never
        /// reached. The final fallback's result is returned as is, and callers treat null as
        /// unknown. A null functionName throws NullReferenceException at ToLowerInvariant.
        /// </summary>
        public static IWrapperFunction FunctionNamed(string functionName)
        {
            // Invariant lowercasing makes "SIN", "Sin" and "sin" hit the same case regardless of
            // the current culture; the original functionName is kept for the case-sensitive "T"
            // check below.
            var name = functionName.ToLowerInvariant();
            switch (name)
            {
                case "abs":
                    return FunctionLookups.Abs();
                case "acos":
                    return FunctionLookups.ACos();
                case "acosh":
                    return FunctionLookups.ACosh();
                case "acot":
                    return FunctionLookups.ACot();
                case "acoth":
                    return FunctionLookups.ACoth();
                case "acsc":
                    return FunctionLookups.ACsc();
                case "acsch":
                    return FunctionLookups.ACsch();
                case "arg":
                    return FunctionLookups.Arg();
                case "asec":
                    return FunctionLookups.ASec();
                case "asech":
                    return FunctionLookups.ASech();
                case "asin":
                    return FunctionLookups.ASin();
                case "asinh":
                    return FunctionLookups.ASinh();
                case "atan":
                    return FunctionLookups.ATan();
                case "atanh":
                    return FunctionLookups.ATanh();
                case "bell":
                    return FunctionLookups.Bell();
                // Bessel names carry an order suffix: _n selects the general function, while _0,
                // _1 and _2 select the fixed-order variants.
                case "besselj_n":
                    return FunctionLookups.BesselJ();
                case "besselj_0":
                    return FunctionLookups.BesselJ0();
                case "besselj_1":
                    return FunctionLookups.BesselJ1();
                case "besselj_2":
                    return FunctionLookups.BesselJ2();
                case "bessely_n":
                    return FunctionLookups.BesselY();
                case "bessely_0":
                    return FunctionLookups.BesselY0();
                case "bessely_1":
                    return FunctionLookups.BesselY1();
                case "bessely_2":
                    return FunctionLookups.BesselY2();
                case "cbrt":
                    return FunctionLookups.Cbrt();
                case "checkerror":
                    return FunctionLookups.CheckError();
                // Several parser names differ from the factory names, such as "cholesky",
                // "cofactormatrix", "det", "minverse", "msvd" and "ct"; these strings are what
                // users type, so renaming a factory does not change them.
                case "cholesky":
                    return FunctionLookups.CholeskyFactorization();
                case "cofactormatrix":
                    return FunctionLookups.MatrixOfCofactors();
                case "comb":
                    return FunctionLookups.Comb();
                case "complex":
                    return FunctionLookups.ComplexBuilder();
                case "conj":
                    return FunctionLookups.Conj();
                case "cross":
                    // Calls without the FunctionLookups prefix reach the same static factories;
                    // the prefix makes no difference.
                    return CrossProduct();
                case "ct":
                    return ConjugateTranspose();
                case "cos":
                    return FunctionLookups.Cos();
                case "cosh":
                    return FunctionLookups.Cosh();
                case "cot":
                    return FunctionLookups.Cot();
                case "coth":
                    return FunctionLookups.Coth();
                case "csc":
                    return FunctionLookups.Csc();
                case "csch":
                    return FunctionLookups.Csch();
                case "csoundinair":
                    return FunctionLookups.CSoundInAir();
                case "cumnormdist":
                    return FunctionLookups.CumNormDist();
                case "datleast":
                    return FunctionLookups.DAtLeast();
                case "degtodms":
                    return FunctionLookups.DegToDMS();
                case "d6atleast":
                    return D6AtLeast();
                case "degtorad":
                    return FunctionLookups.DegToRad();
                case "det":
                    return FunctionLookups.Determinant();
                case "d6exactly":
                    return D6Exactly();
                case "dexactly":
                    return DExactly();
                case "divide":
                    return FunctionLookups.Division();
                case "dmstodeg":
                    return FunctionLookups.DMSToDeg();
                case "dot":
                    return DotProduct();
                case "eigenvalues":
                    return Eigenvalues();
                case "eigenvectors":
                    return Eigenvectors();
                case "equal":
                    return FunctionLookups.Equal();
                case "erf":
                    return FunctionLookups.Erf();
                case "error":
                    return FunctionLookups.Error();
                case "fact":
                    return FunctionLookups.Fact();
                case "factln":
                    return FunctionLookups.FactLn();
                case "frobeniusnorm":
                    return FunctionLookups.FrobeniusNorm();
                case "gcd":
                    return FunctionLookups.GCD();
                case "geq":
                    return FunctionLookups.GEq();
                case "greaterthan":
                    return FunctionLookups.GreaterThan();
                case "heldproduct":
                    return FunctionLookups.HeldProduct();
                case "hold":
                    return HeldFunction();
                case "identity":
                    return FunctionLookups.Identity();
                case "im":
                    return FunctionLookups.Im();
                case "infinitynorm":
                    return FunctionLookups.InfinityNorm();
                case "inverf":
                    return FunctionLookups.InvErf();
                case "invnormal":
                    return FunctionLookups.InverseNormalCDF();
                case "isadensitykgm3":
                    return FunctionLookups.ISADensityKgM3();
                case "isadensityslugsft3":
                    return FunctionLookups.ISADensitySlugsFt3();
                case "isapressure":
                    return FunctionLookups.ISAPressure();
                case "isatemp":
                    return FunctionLookups.ISATemp();
                case "l1norm":
                    return L1Norm();
                case "l2norm":
                    return L2Norm();
                case "lcm":
                    return LCM();
                case "leigenvectors":
                    return LeftEigenvectors();
                case "leq":
                    return LEq();
                case "lessthan":
                    return FunctionLookups.LessThan();
                case "limitdomain":
                    return LimitDomain();
                case "limitrange":
                    return LimitRange();
                case "ln":
                    return FunctionLookups.Ln();
                case "log":
                    return FunctionLookups.Log10();
                case "logbase":
                    return FunctionLookups.LogBase();
                case "lufactorization":
                    return LUFactorization();
                // "m" and "my" both resolve to the same mystery user expression function.
                case "m":
                    return FunctionLookups.MysteryFunction();
                case "max":
                    return FunctionLookups.Max();
                case "min":
                    return FunctionLookups.Min();
                case "minverse":
                    return FunctionLookups.MatrixInverse();
                case "minus":
                    return Subtraction();
                case "mod":
                    return FunctionLookups.Mod();
                case "modpos":
                    return FunctionLookups.ModPos();
                case "msvd":
                    return FunctionLookups.SingularValueDecomposition();

                case "my":
                    return FunctionLookups.MysteryFunction();
                case "negate":
                    return FunctionLookups.Negation();
                case "normvarbetween":
                    return FunctionLookups.NormVarBetween();
                case "not":
                    return FunctionLookups.Not();
                case "notequal":
                    return FunctionLookups.NotEqual();
                case "nroot":
                    return FunctionLookups.NRoot();
                case "perm":
                    return FunctionLookups.Perm();
                case "pheads":
                    return FunctionLookups.PHeads();
                case "pheadsatleast":
                    return FunctionLookups.PHeadsAtLeast();
                case "pheadsweighted":
                    return FunctionLookups.PHeadsWeighted();
                case "pheadsweightedatleast":
                    return FunctionLookups.PHeadsWeightedAtLeast();
                case "piecewise":
                    return FunctionLookups.Piecewise();
                case "plus":
                    return FunctionLookups.Addition();
                case "power":
                    return FunctionLookups.Power();
                case "qrfactorization":
                    return FunctionLookups.QRFactorization();
                case "radtodeg":
                    return FunctionLookups.RadToDeg();
                case "rand":
                    return FunctionLookups.Rand();
                case "re":
                    return FunctionLookups.Re();
                case "round":
                    return FunctionLookups.Round();
                case "rounddown":
                    return FunctionLookups.RoundDown();
                case "roundup":
                    return FunctionLookups.RoundUp();
                case "rowreduce":
                    return RowReduce();
                case "rrpivot":
                    return RrPivot();
                case "rrstep":
                    return RrStep();
                case "sawtoothwave":
                    return SawtoothWave();
                case "sec":
                    return FunctionLookups.Sec();
                case "sech":
                    return FunctionLookups.Sech();
                case "sign":
                    return FunctionLookups.Sign();
                case "sin":
                    return FunctionLookups.Sin();
                case "sinh":
                    return FunctionLookups.Sinh();
                case "squarewave":
                    return SquareWave();
                case "sqrt":
                    return FunctionLookups.Sqrt();
                // Matrix transpose is the only case-sensitive name: only an uppercase T matches,
                // checked against the original string because name is already lowercased. A
                // lowercase "t" returns null at once and skips the derivative, user equation and
                // statistics lookups below, so none of those can supply a function named t.
                case "t":
                    if (functionName == "T") return MatrixTranspose();
                    return null;
                case "tan":
                    return FunctionLookups.Tan();
                case "tanh":
                    return FunctionLookups.Tanh();
                case "times":
                    return FunctionLookups.Multiplication();
                case "todecimal":
                    return FunctionLookups.ToDecimal();
                // Two aliases share one return: both spellings give the same function, as with the
                // mixed-number pair below.
                case "tofraction":
                case "roundtofraction":
                    return FunctionLookups.RoundToFraction();
                case "tomixednumber":
                case "roundtomixednumber":
                    return RoundToMixedNumber();
                case "trace":
                    return FunctionLookups.Trace();
                case "trianglewave":
                    return TriangleWave();
            }

            // Reached only when no switch case returned; each later lookup is tried only if the
            // previous one yielded null.
            var deriv = FunctionLookups.DerivativeFunctionNamed(name);
            if (deriv != null) return deriv;

            var equationFunc = UserEquationFunctionLookups.GenericUserEquationFunctionNamed(name);
            if (equationFunc != null) return equationFunc;

            // Last fallback; whatever it returns, null included, becomes the result of
            // FunctionNamed.
            return StatFunctionLookups.StatFunctionNamed(name);

        }

        /// <summary>
        /// Answers whether a name resolves after stripping trailing opening parentheses, so "sin("
        /// and "sin((" both check "sin". Because FunctionNamed builds a function object to answer,
        /// a check usually constructs and discards one.
        /// </summary>
        public static bool FunctionExistsWithName(string functionName)
        {
            return FunctionLookups.FunctionNamed(functionName.TrimEnd("(".ToCharArray())) != null;
        }

        /// <summary>
        /// Chooses the function's entry point by argument count and returns the resulting delegate.
        /// The arguments are read at most four items deep: zero to three arguments map to F0,
        /// FIndirect, F2Indirect and F3Indirect, and four or more end in an error delegate.
        /// </summary>
        public static Func<IEvaluationParameter, IWrapper> EvaluateNonNullFunction(IWrapperFunction function, IEnumerable<Func<IEvaluationParameter, IWrapper>> arguments)
        {
            // number ends in the range 0 to 4, with 4 meaning four or more arguments, because
            // enumeration stops after the fourth item.
            var number = 0;
            var enumerator = arguments.GetEnumerator();
            // Only the first three argument delegates are kept; a fourth is counted but never
            // stored.
            Func<IEvaluationParameter, IWrapper> f1 = null, f2 = null, f3 = null;
            // The nested MoveNext calls fill f1, f2 and f3 in order, and each level is entered
            // only if the previous item existed, so f2 is never set without f1.
            if (enumerator.MoveNext())
            {
                f1 = enumerator.Current;
                {
                    number++;
                    if (enumerator.MoveNext())
                    {
                        f2 = enumerator.Current;
                        number++;
                        if (enumerator.MoveNext())
                        {
                            f3 = enumerator.Current;
                            number++;
                            // Probes for one more argument only to push number past 3 so the
                            // default branch is taken; the rest of the sequence is not read.
                            if (enumerator.MoveNext())
                            {
                                number++;
                            }
                        }
                    }
                }
            }

            switch (number)
            {
                case 0:
                    // With no arguments the function's own F0 is returned directly, and f1 to f3
                    // stay null.
                    return function.F0;
                case 1:
                    // Arguments are passed on as delegates, not values; the Indirect entry points
                    // receive them and produce the delegate handed back to the caller.
                    return function.FIndirect(f1);
                case 2:
                    return function.F2Indirect(f1, f2);
                case 3:
                    return function.F3Indirect(f1, f2, f3);
                default:
                    // For four or more arguments the message uses the counted number; with six
                    // arguments number is 4 and the text reads "4-argument function" followed by
                    // the name. A null FunctionName falls back to "unnamed function".
                    var functionName = function.FunctionName ?? "unnamed function";
                    var error = new ErrorWrapper(number + "-argument function " + functionName);
                    // The error wrapper is built once and the returned delegate ignores its
                    // parameter, so every evaluation yields that same ErrorWrapper.
                    return param => error;
            }
        }

        /// <summary>
        /// Entry point for evaluating a named call: resolves the name, binds the window model, then
        /// defers to EvaluateNonNullFunction. An unknown name does not throw; it yields a delegate
        /// that returns an error naming the name exactly as the caller spelled it.
        /// </summary>
        public static Func<IEvaluationParameter, IWrapper> EvaluateFunction(string functionName, CalculatorWindowModel store,
            IEnumerable<Func<IEvaluationParameter, IWrapper>> arguments)
        {
            // FunctionNamed does its own lowercasing, so functionName is passed as typed and stays
            // unchanged for the error text.
            var function = FunctionLookups.FunctionNamed(functionName);
            if (function == null)
            {
                var error = new ErrorWrapper("Unknown function " + functionName);
                return delegate (IEvaluationParameter parmeter) {
                    return error;
                };
            }
            // ApplyWindowModel runs before the delegate is built, so the function already carries
            // the store when EvaluateNonNullFunction picks its entry point. Since FunctionNamed
            // usually returns a new instance, this does not reach objects from other calls.
            function.ApplyWindowModel(store);
            return EvaluateNonNullFunction(function, arguments);
        }

    }
}
