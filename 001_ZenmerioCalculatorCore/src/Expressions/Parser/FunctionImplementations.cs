/*
 * Implements the numeric functions that calculator expressions call: degree and radian
 * trigonometry, inverse and hyperbolic functions, logs and roots, combinatorics, comparisons that
 * return 1 or 0, the International Standard Atmosphere model, and dice and coin probabilities. The
 * trig functions first test whether the angle is a whole multiple of 90 degrees or π/2. If it is,
 * they read exact values from small mod-4 tables, so sin 180 is exactly 0 rather than a rounding
 * residue. Reciprocal functions share InverseNaNToZero, which maps the tables' NaN poles to 0 and
 * zeros to NaN. Only rand keeps state, a lazily created Random shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using MathNet.Numerics;
using static System.Math;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    static class FunctionImplementations
    {
        //********static methods
        //*****trigonometric functions
        
        private static int MultipleOf90Degrees(double x)
        {
            // Returns -1 unless x is an exact multiple of 90; otherwise it returns the
            // quarter-turn count reduced mod 4. For example, 270 gives round(3) = 3, so sine reads
            // -1. NaN and infinities give NaN from % and therefore return -1, which sends them on
            // to the Math functions.
            var remainder = -1;

            if (x % 90 == 0)
            {
                remainder =
                    ((int) Math.Round(x/90)).ModulusPositive(4);
            }

            return remainder;
        }

        private static int MultipleOfPiOver2Radians(double x)
        {
            int remainder;

            // An angle counts as a multiple of π/2 when its positive remainder lies within 1e-14
            // of either 0 or π/2, so Math.PI itself qualifies. For example, x = Math.PI rounds
            // π/(π/2) to 2, which makes SinRadians return exactly 0 instead of about 1.2e-16.
            var nintyDegreesInRadians = Math.PI/2;
            var numberOfNintyDegrees = x/nintyDegreesInRadians;
            var theRemainder = x.ModulusPositive(nintyDegreesInRadians);
            var errorMargin = 1.0E-14;

            if (theRemainder < errorMargin
                || theRemainder > nintyDegreesInRadians - errorMargin)
            {
                remainder = ((int) Math.Round(numberOfNintyDegrees))
                    .ModulusPositive(4);
            }
            else
            {
                remainder = -1;
            }
            return remainder;
        }
        
        public static double CalculatorPower(
            double powerBase, double exponent)
        {
            double answer;
            
            if (powerBase == 0 && exponent == 0)
            {
                // 0^0, which would normally be 1 in Math.Pow,
                // is being treated as undefined here.
                answer = Double.NaN;
            }
            else
            {
                answer = Pow(powerBase, exponent);
            }
            
            return answer;
        }

        public static double degToRad(double degrees)
        {
            const double pi = Math.PI;
            return (degrees*pi)/180;
        }
        
        public static Complex degToRad(Complex degrees)
        {
            Complex pi = (Complex) Math.PI;
            return (degrees*pi)/(Complex)180;
        }
        
        public static double radToDeg(double radians)
        {
            const double pi = Math.PI;
            return (radians*180)/pi;
        }
        
        public static Complex radToDeg(Complex radians)
        {
            Complex pi = (Complex) Math.PI;
            return (radians*(Complex)180)/pi;
        }
        
        /// <summary>
        /// NaN and ±∞ map to 0, treating the reciprocal of a pole as zero, and 0 maps to NaN. For
        /// example, TanMultipleOf90Degrees(1) is NaN, so CotMultipleOf90Degrees(1) is 0, while
        /// SinMultipleOf90Degrees(0) is 0, so CscMultipleOf90Degrees(0) is NaN.
        /// </summary>
        public static double InverseNaNToZero(double x)
        {
            double answer;
            
            if (Double.IsNaN(x))
            {
                answer = 0;
            }
            else if (Double.IsInfinity(x))
            {
                answer = 0;
            }
            else if (x == 0)
            {
                answer = Double.NaN;
            }
            else
            {
                answer = 1/x;
            }
            
            return answer;
        }

        public static double SinMultipleOf90Degrees(int remainderMod4)
        {
            // The index must come from MultipleOf90Degrees or MultipleOfPiOver2Radians after a -1
            // check. Anything outside 0–3, including -1 itself, throws NotSupportedException.
            switch (remainderMod4)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 0;
                case 3:
                    return -1;
                default:
                    throw new NotSupportedException();
            }
        }

        public static double CosMultipleOf90Degrees(int remainderMod4)
        {
            switch (remainderMod4)
            {
                case 0:
                    return 1;
                case 1:
                    return 0;
                case 2:
                    return -1;
                case 3:
                    return 0;
                default:
                    throw new NotSupportedException();
            }
        }

        public static double TanMultipleOf90Degrees(int remainderMod4)
        {
            // Odd quarter turns such as 90 and 270 are poles and return NaN rather than a huge
            // finite tangent.
            switch (remainderMod4)
            {
                case 0:
                    return 0;
                case 1:
                    return double.NaN;
                case 2:
                    return 0;
                case 3:
                    return double.NaN;
                default:
                    throw new NotSupportedException();
            }
        }

        public static double CotMultipleOf90Degrees(int remainderMod4)
        {
            return InverseNaNToZero(
                TanMultipleOf90Degrees(remainderMod4));
        }

        public static double SecMultipleOf90Degrees(int remainderMod4)
        {
            return InverseNaNToZero(
                CosMultipleOf90Degrees(remainderMod4));
        }

        public static double CscMultipleOf90Degrees(int remainderMod4)
        {
            return InverseNaNToZero(
                SinMultipleOf90Degrees(remainderMod4));
        }

        public static double SinDegrees(double x)
        {
            // Every *Degrees method follows this pattern: the exact table for multiples of 90,
            // otherwise conversion to radians and a Math call. For example, SinDegrees(450) gives
            // index 1 and returns exactly 1.
            var mult90Change = MultipleOf90Degrees(x);

            double theResult;
            if (mult90Change == -1)
            {
                theResult = Sin(FunctionImplementations.degToRad(x));
            }
            else
            {
                theResult = FunctionImplementations
                    .SinMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }

        public static double CosDegrees(double x)
        {
            double theResult;
            var mult90Change = MultipleOf90Degrees(x);

            if (mult90Change == -1)
            {
                theResult = Cos(FunctionImplementations.degToRad(x));
            }
            else
            {
                theResult = FunctionImplementations
                    .CosMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }

        public static double TanDegrees(double x)
        {
            double theResult;
            var mult90Change = MultipleOf90Degrees(x);

            if (mult90Change == -1)
            {
                theResult = Tan(FunctionImplementations.degToRad(x));
            }
            else
            {
                theResult = FunctionImplementations
                    .TanMultipleOf90Degrees(mult90Change);
            }
            return theResult;
        }

        public static double SecantDegrees(double x)
        {
            // NaN returns early. Non-multiples go through SecRadians, which can still snap a
            // converted angle that lands within 1e-14 of a π/2 multiple. Exact multiples invert
            // the cosine table, so 90 yields NaN and 180 yields -1.
            if (Double.IsNaN(x))
            {
                return Double.NaN;
            }

            double answer;
            
            if (MultipleOf90Degrees(x) == -1)
            {
                answer = SecRadians(degToRad(x));
            }
            else
            {
                answer = InverseNaNToZero(CosDegrees(x));
            }
            
            return answer;
        }

        public static double CosecantDegrees(double x)
        {
            // This mirrors SecantDegrees using sine: 0 and 180 yield NaN, while 90 yields 1.
            if (Double.IsNaN(x))
            {
                return Double.NaN;
            }
            
            double answer;
            
            if (MultipleOf90Degrees(x) == -1)
            {
                answer = CscRadians(degToRad(x));
            }
            else
            {
                answer = InverseNaNToZero(SinDegrees(x));
            }
            
            return answer;
        }
        
        public static double CotDegrees(double x)
        {
            // Uses cot x = tan(90 − x), so x = 0 becomes tan 90, a NaN pole, and x = 90 becomes
            // tan 0 = 0.
            return TanDegrees(90 - x);
        }
        
        public static double SinRadians(double x)
        {
            double theResult;

            var mult90Change = MultipleOfPiOver2Radians(x);

            if (mult90Change == -1)
            {
                theResult = Sin(x);
            }
            else
            {
                theResult = FunctionImplementations
                    .SinMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }

        public static double CosRadians(double x)
        {
            double theResult;
            var mult90Change = MultipleOfPiOver2Radians(x);

            if (mult90Change == -1)
            {
                theResult = Cos(x);
            }
            else
            {
                theResult = FunctionImplementations
                    .CosMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }

        public static double TanRadians(double x)
        {
            double theResult;
            var mult90Change = MultipleOfPiOver2Radians(x);

            if (mult90Change == -1)
            {
                theResult = Tan(x);
            }
            else
            {
                theResult = FunctionImplementations.
                    TanMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }
        
        public static double CotRadians(double x)
        {
            // x = 0 becomes tan(π/2), which the snap maps to the NaN pole rather than a huge
            // finite value.
            return TanRadians(Math.PI/2 - x);
        }
     
        public static double SecRadians(double x)
        {
            if (Double.IsNaN(x))
            {
                return Double.NaN;
            }
            
            double theResult;
            var mult90Change = MultipleOfPiOver2Radians(x);

            // Non-multiples invert Math.Cos through InverseNaNToZero, while multiples use the
            // exact secant table, so SecRadians(Math.PI) is exactly -1.
            if (mult90Change == -1)
            {
                theResult = InverseNaNToZero(Cos(x));
            }
            else
            {
                theResult = FunctionImplementations
                    .SecMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }

        public static double CscRadians(double x)
        {
            if (Double.IsNaN(x))
            {
                return Double.NaN;
            }
            
            double theResult;
            var mult90Change = MultipleOfPiOver2Radians(x);

            if (mult90Change == -1)
            {
                theResult = InverseNaNToZero(Sin(x));
            }
            else
            {
                theResult = FunctionImplementations
                    .CscMultipleOf90Degrees(mult90Change);
            }
            
            return theResult;
        }
        
        #region arc

        public static double sqrt(double x)
        {
            return Sqrt(x);
        }

        public static double abs(double x)
        {
            return Math.Abs(x);
        }
        
        public static double asinRadians(double x)
        {
            return Asin(x);
        }

        public static double acosRadians(double x)
        {
            return Acos(x);
        }
        
        public static double atanRadians(double x)
        {
            return Atan(x);
        }

        public static double acotRadians(double x)
        {
            // Results lie in (−π/2, π/2]: negative x gives a negative angle through atan(1/x), and
            // x = 0 is pinned to π/2.
            if (x == 0)     //special cases to avoid NaNs and
            {               //other nastiness
                return Math.PI / 2;
            }

            return atanRadians(1 / x);
        }
        
        public static double asecRadians(double x)
        {
            if (x == 0)// special case x=0 to avoid weirdness with dividing by zero
            {
                return Double.NaN;
            }

            // For |x| < 1 the reciprocal falls outside [−1, 1] and Math.Acos returns NaN. For
            // example, asec(2) = acos(0.5) = π/3.
            return Math.Acos(1 / x);
        }
        
        public static double acscRadians(double x)
        {
            if (x == 0)// special case x=0 to avoid weirdness with dividing by zero
            {
                return Double.NaN;
            }
            // For example, acsc(2) = asin(0.5) = π/6, and |x| < 1 yields NaN from Math.Asin.
            return Math.Asin(1 / x);
        }

        public static double asinDegrees(double x)
        {
            // The degree variants convert the radian results, so NaN cases carry over unchanged
            // and asinDegrees(0.5) is 30 up to rounding.
            return radToDeg(asinRadians(x));
        }

        public static double acosDegrees(double x)
        {
            return radToDeg(acosRadians(x));
        }

        public static double atanDegrees(double x)
        {
            return radToDeg(atanRadians(x));
        }

        public static double acotDegrees(double x)
        {
            return radToDeg(acotRadians(x));
        }

        public static double asecDegrees(double x)
        {
            return radToDeg(asecRadians(x));
        }

        public static double acscDegrees(double x)
        {
            return radToDeg(acscRadians(x));
        }

        #endregion

        public static double ln(double x)
        {
            // Zero is mapped to NaN instead of the −∞ that Math.Log returns. Negative inputs still
            // reach Math.Log, which returns NaN for them.
            if (x == 0)
            {
                return Double.NaN;
            }
            
            return Math.Log(x);
        }
        public const double LnTwo = 0.693147180559945;
        public static double log(double x)
        {
            // Applies the same zero rule as ln; log(1000) = 3.
            if (x == 0)
            {
                return Double.NaN;
            }
            
            return Log10(x);
        }

        public static double rootNewtonIteration
            (double positiveInput, double guess, int root)
        {
            // One Newton step for g^root = input gives next = (input/g^(root−1) +
            // (root−1)·g)/root. Callers start from Pow's estimate, so a single step polishes the
            // last bits. For example, input 27, root 3 and guess 3 give (27/9 + 2·3)/3 = 3. A zero
            // guess returns 0 to avoid dividing by zero.
            if (root <= 0) throw new NotSupportedException();

            double nextGuess;
            if (guess == 0)
            {
                nextGuess = 0;
            }
            else
            {
                var inputOverGuessRaisedToRootMinusOne = 
                    positiveInput/DoubleAdditions.IntegerPower(guess, root - 1);

                nextGuess = 
                    (inputOverGuessRaisedToRootMinusOne + (root - 1)*guess)/root;
            }
            
            return nextGuess;
        }
        
        public static double cbrt (double x)
        {
            bool isNegative = false;
            // Math.Pow returns NaN for a negative base with a fractional exponent, so the root is
            // taken of |x| and the sign restored afterwards. For example, −8 becomes 8, the guess
            // is about 2, one Newton step gives 2, and the result is −2.
            if (x < 0)
            {
                x *= -1;
                isNegative = true;
            }
            
            //x is now positive, so we won't have any problems with Pow
            var guess = Pow(x, 1.0/3);
            
            var value = rootNewtonIteration(x, guess, 3);
            
            if (isNegative)
            {
                value *= -1;
                //if cubic root of negative is negative
            }
            
            return value;
        }

        public static double gamma(double x)
        {
            return GammaFunction.Gamma(x);
        }
        
        public static double fact(double x)
        {
            // The factorial is generalised through Γ(x+1), so fact(5) = Γ(6) = 120 and
            // non-integers also work, e.g. fact(0.5) = Γ(1.5) ≈ 0.886.
            return gamma(x + 1);
        }

        public static double bell(double x)
        {
            //return bell curve function
            return(1 / Sqrt(2 * Math.PI) *Math.Exp(-.5 * x * x));
        }
        
        public static double erf(double x)
        {
            return SpecialFunctions.Erf(x);
        }
        
        public static double invErf(double x)
        {
            return InverseErrorFunction.InverseErf(x);
        }
        
        public static double cumNormDist(double x)
        {
            // Computes the standard normal CDF Φ(x) = (1 + erf(x/√2))/2, so cumNormDist(0) = 0.5
            // and cumNormDist(1.96) ≈ 0.975.
            var erfPart = FunctionImplementations.erf(x/sqrt(2));

            return .5 * (1 + erfPart);
        }

        //speed of sound coeff is 20.04574
        // cSound temp must be in C!
        private static double soundSpeedCoefficient = 20.04574;
        public static double cSoundInAir (double x)
        {
            const double zeroCInKelvin = 273.15;
            
            double theResult;
            
            // The result is the coefficient times √(absolute temperature); for example, 0 °C gives
            // 20.04574·√273.15 ≈ 331.3. Inputs below −273.15 or above one million return NaN.
            if (x < -zeroCInKelvin || x > 1000000)  //temps below absolute 0
            {//or above the supported range
                theResult = Double.NaN;
            }
            else
            {
                theResult = soundSpeedCoefficient * sqrt(x + zeroCInKelvin);
            }
            
            return theResult;
        }
        
        public static double roundDown (double x)
        {
            return Floor(x);
        }
        
        public static double roundUp (double x)
        {
            return Ceiling(x);
        }
        
        public static double round (double x)
        {
            // Halves round toward +∞, so 2.5 gives 3 and −2.5 gives −2, unlike Math.Round's
            // default, which rounds 2.5 to 2.
            return Floor(x + 0.5);
        }
        
        public static double normVarBetween (double x1, double x2)
        //P(Z>x1)-P(Z>x2)) is despite appearances not what we want here
        //P( erf(x1/sqrt(2))<Z<erf(x2/sqrt(2))) = .5(P(Z>erf(x1))+P(Z>erf(x2)))
        {
            // The result is Φ(x2) − Φ(x1), the probability that a standard normal value lies
            // between x1 and x2. For example, x1 = −1 and x2 = 1 give about 0.6827, and swapping
            // the bounds makes the result negative.
            var erfPart1 = FunctionImplementations.erf(x1/sqrt(2));
            var erfPart2 = FunctionImplementations.erf(x2/sqrt(2));

            return .5 * (erfPart2 - erfPart1);
        }

        public static double gcd(double x, double y)
        {
            var intXNullable = x.ToInteger();
            var intYNullable = y.ToInteger();

            // Both inputs must convert through ToInteger, or the result is NaN. Signs are dropped
            // before IntAdditions.GCD, so gcd(−12, 18) works on 12 and 18.
            if (!intXNullable.HasValue || !intYNullable.HasValue)
            {
                return Double.NaN;
            }
            
            var intX = Abs(intXNullable.Value);
            var intY = Abs(intYNullable.Value);

            return IntAdditions.GCD(intX, intY);
        }

        public static double lcm(double x, double y)
        {
            // x = 0 returns y directly, and non-integers give NaN through gcd. Dividing x by the
            // gcd before multiplying keeps the intermediate below x·y; for example, lcm(4, 6)
            // computes 4/2·6 = 12.
            if (x == 0)
            {
                return y;
            }
            
            var gcdvalue = FunctionImplementations.gcd(x, y);
            return (x/gcdvalue)*y;
        }
        
        /// <summary>
        /// Created on first use and shared by every later rand call, so successive calls continue
        /// one random sequence.
        /// </summary>
        private static Random _randomNumberGenerator;
        private static Random randomNumberGenerator
        {
            get
            {
                if (_randomNumberGenerator == null)
                {
                    _randomNumberGenerator = new Random();
                }

                return _randomNumberGenerator;
            }
            set => _randomNumberGenerator = value;
        }
        public static double rand (double strictCeiling)
        {
            var rng = randomNumberGenerator;
            // The ceiling is strictCeiling rounded up and clamped to at least 1. For example,
            // rand(2.3) draws from 0, 1 and 2, and any strictCeiling ≤ 1 always yields 0.
            var integerCeiling = (int)roundUp(strictCeiling);
            integerCeiling = Max(integerCeiling, 1); //if x <1, integerCeiling = 1
            
            return rng.Next(integerCeiling); 
            // returns [0, n-1]
            //this follows the convention of C++ and Arduino
        }

        public static double cosh(double x)
        {
            return Cosh(x);
        }
        
        public static double sinh(double x)
        {
            return Sinh(x);
        }
        
        public static double tanh(double x)
        {
            return Tanh(x);
        }
        
        public static double coth(double x)
        {
            double theResult;
            // Past |x| = 100 this branch returns the constant 1 without calling tanh. Below that
            // the result is 1/tanh(x), and tanh(0) = 0 becomes NaN through InverseNaNToZero.
            if (Abs(x) > 100)
            {
                theResult = 1; // this is true for our level of significance
            }
            else
            {
                theResult = InverseNaNToZero
                    (FunctionImplementations.tanh(x));
            }
            return theResult;
        }
        
        public static double sech(double x)
        {
            // cosh never returns 0. For large |x| it overflows to ∞, which InverseNaNToZero turns
            // into 0.
            return InverseNaNToZero(FunctionImplementations.cosh(x));
        }
        
        public static double csch(double x)
        {
            double theResult;

            // x = 0 makes the series 0, so the result is NaN. For example, x = 1e-5 gives about
            // 1e5.
            if (Abs(x) < .0001) //taylor series of sinh around 0
            {
                //x + x^3/6 + x^5/120
                var cubed = FunctionImplementations.CalculatorPower(x, 3);
                var fifthPower = cubed * x*x;
                theResult = InverseNaNToZero
                    (x + cubed/6 + fifthPower/120);
            }
            else
            {
                theResult = InverseNaNToZero
                    (sinh(x));
            }
            
            return theResult;
        }
       
        public static double logbase(double theBase, double input)
        {
            // Uses the change of base ln(input)/ln(base), so logbase(2, 8) = 3. Base 1 gives a
            // zero divisor and a result of ±∞ or NaN, and base 0 gives NaN through ln.
            var lnbase = FunctionImplementations.ln(theBase);
            return FunctionImplementations.ln(input)/lnbase;
        }
        
        public static double min (double x, double y)
        {
            return Math.Min(x, y);
        }
        
        public static double max (double x, double y)
        {
            return Math.Max(x, y);
        }
        
        public static double mod (double x, double y)
        {
            // C#'s % keeps the dividend's sign, so mod(−7, 3) = −1; modPos routes the same inputs
            // through ModulusPositive instead.
            return x % y;
        }
        
        public static double modPos(double x, double y)
        {
            return x.ModulusPositive(y);
        }
        
        public static double nroot(double n, double x)
        {// this program does not allow 2 roots of negative numbers
            // n must convert to a positive integer, or the result is NaN. Even roots of negatives
            // are NaN. Odd roots take the root of |x| and negate it, so nroot(3, −27) = −3, with
            // the Pow estimate refined by one Newton step as in cbrt.
            var nInt = n.ToInteger();

            double theResult;
            if (nInt == null || nInt <= 0) // handles null, negatives and zero
            {
                theResult = Double.NaN;
            }
            else
            {
                var nValue = nInt.Value;
                var negativeness = x < 0;
                
                if (nValue%2 == 0 && negativeness)
                {
                    theResult = Double.NaN;
                }
                else
                {
                    x = Math.Abs(x);
                    
                    var inv_n = 1.0/nInt.Value;
                    var guess = Pow(x, inv_n);
                    
                    theResult = rootNewtonIteration(x, guess, nValue);

                    if (negativeness)
                    {
                        theResult *= -1;
                    }
                }
            }
            
            return theResult;
        }
        
        public static double equal(double x, double y)
        {
            // NaN compares unequal to everything, so equal(NaN, NaN) is 0 and notEqual(NaN, NaN)
            // is 1.
            if (x == y)
                return 1;
            return 0;
        }
        
        public static double lessThan(double x, double y)
        {
            if (x < y)
                return 1;
            return 0;
        }
        public static double lEq(double x, double y)
        {
            if (x <= y)
                return 1;
            return 0;
        }
        
        public static double greaterThan(double x, double y)
        {
            if (x > y)
                return 1;
            return 0;
        }
        
        public static double gEq(double x, double y)
        {
            if (x >= y)
                return 1;
            return 0;
        }
        
        public static double notEqual(double x, double y)
        {
            if (x == y)
                return 0;
            return 1;
        }
        
        public static double not(double x)
        {
            // Only an exact 0 maps to 1; every other value, NaN included, maps to 0.
            if (x == 0)
                return 1;
            return 0;
        }

        public static double factLn(double x)
        {
            // Used by comb and perm in log space: 171! already overflows a double, but ln Γ(172)
            // does not.
            var result = GammaFunction.LogGamma(x + 1);
            
            return result;
        }

        private static double combNormalCase(double n, double k)
        {
            // Computes C(n, k) = exp(ln n! − ln k! − ln (n−k)!). For example, comb(5, 2) = exp(ln
            // 120 − ln 2 − ln 6) ≈ 10, which is rounded to exactly 10 because both inputs are
            // whole.
            var numeratorLn = FunctionImplementations.factLn(n);
            var denom1Ln = FunctionImplementations.factLn(k);
            var denom2Ln = FunctionImplementations.factLn(n - k);
            
            var combination = Math.Exp(numeratorLn - denom1Ln - denom2Ln);

            //makes the answers match exactly, not just approximately
            if (n == Math.Round(n) && k == Math.Round(k))
            {
                combination = Math.Round(combination);
            }            
            
            return combination;
        }

        private static double permNormalCase(double n, double k)
        {
            // Computes P(n, k) = n!/(n−k)! in log space; perm(5, 2) = exp(ln 120 − ln 6) ≈ 20,
            // rounded when both inputs are whole.
            var p1 = FunctionImplementations.factLn(n);
            var p2 = FunctionImplementations.factLn(n - k);
            var p3 = Math.Exp(p1 - p2);
            
            //makes the answers match exactly, not just approximately
            if (n == Math.Round(n) && k == Math.Round(k))
            {
                p3 = Math.Round(p3);
            }
            
            return p3;
        }
        
        public static double comb(double n, double k)
        {
            // Dispatches on which arguments are integers. Both integer uses the sign rules below,
            // and mixed or fractional inputs fall through to the gamma form. Negative integer n
            // with fractional k is NaN, and negative integer k with fractional n is 0.
            var nInt = n.ToInteger();
            var kInt = k.ToInteger();

            double theResult;
            
            if (nInt != null)
            {
                var nInteger = nInt.Value;

                if (kInt != null)
                {
                    var kInteger = kInt.Value;
                    var nMinusK = nInteger - kInteger;

                    // Negative n uses the extension C(n, k) = (-1)^k C(-n+k-1, k) when k >= 0, and
                    // C(n, k) = (-1)^(n-k) C(-k-1, n-k) when k >= 0 is false but k <= n; e.g.
                    // C(-1, 2) = C(2, 2) = 1.
                    if (nInteger < 0)
                    {
                        if (kInteger >= 0)
                        {
                            theResult = DoubleAdditions.IntegerPower(-1, kInteger)
                                * comb(-nInteger + kInteger - 1, kInteger);
                        }
                        else if (kInteger <= nInteger)
                        {
                            // For example, C(−3, −5) has n−k = 2, so it is (−1)²·C(4, 2) = 6.
                            theResult = DoubleAdditions.IntegerPower(-1, nMinusK)
                                * comb(-kInteger - 1, nMinusK);
                        }
                        else
                        {
                            // Negative n with n < k < 0 is 0.
                            theResult = 0;
                        }

                        return theResult;
                    }

                    // For n ≥ 0, any k outside 0..n gives 0; for example, C(3, 5) = 0.
                    if (kInteger < 0 || kInteger > nInteger)
                    {
                        return 0;
                    }

                    theResult = combNormalCase(nInteger, kInteger);
                    return theResult;
                }

                if (nInteger < 0)
                {
                    return Double.NaN;
                }

                theResult = combNormalCase(nInteger, k);
                return theResult;
            }


            if (kInt != null)
            {
                var kInteger = kInt.Value; 
                if (kInteger < 0)
                {
                    return 0;
                }

                theResult = combNormalCase(n,kInteger);
                return theResult;
            }


            theResult = combNormalCase(n,k);
            return theResult;
        }

        public static double perm(double n, double k)
        {
            // Unlike comb, this applies no integer or range checks and goes straight to the gamma
            // form.
            return FunctionImplementations.permNormalCase(n, k);
        }

        public static double DMSToDeg(
            double degrees, double minutes, double seconds)
        {
            // For example, 30° 15′ 36″ gives 30 + 0.25 + 0.01 = 30.26. Each part is added with its
            // own sign, so a negative angle needs negative minutes and seconds as well.
            return degrees + minutes / 60 + seconds / 3600;
        }
        
        /// <summary>
        /// Entry i is the base height of layer i and entry i+1 is its top, so the 8 entries bound 7
        /// layers that end at 84852.
        /// </summary>
        static readonly double[] iSAlayerHeightArray = new double[]
            {0, 11000, 20000, 32000, 47000, 51000, 71000, 84852};
        /// <summary>
        /// These hold base temperature (°C), lapse rate (°C per km) and base pressure (Pa) for each
        /// of the 7 layers, indexed like the heights.
        /// </summary>
        static readonly double[] iSAlayerTempBaseArray = new double[]
            {15, -56.5, -56.5, -44.5, -2.5, -2.5, -58.5};
        static readonly double[] iSAlayerTempLapseArray = new double[]
            {-6.5, 0, 1, 2.8, 0, -2.8, -2};
        static readonly double[] iSAbasePressureArray = new double[]
        {
            101325,
            22632.1,
            5474.89,
            868.019,
            110.906,
            66.9389,
            3.956642
        };
        
        //assume: geopotential height
        const int nISALayers = 7; //Layers of ISA Atmosphere without extension to 85000
        const double minISAHeight = -2000.0; //Minimum height of ISA Atmosphere
        const double maxISAHeight = 84852.0; //Maximum height of ISA Atmosphere
        
        const double iSAAirM = 0.0289644; //[kg/mol] molecular mass of Earth's air
        const double iSAg0 = 9.80665; //[m/s2] g-naught
        const double iSAAirRStar = 8.31432; //[N*m/(mol*K)] universal gas constant
        
        const double zeroCInKelvin = 273.15;
        
        const double kilogramsInASlug = 14.5939029;
        const double MetersInAFoot = 0.3048;
        
        //Returns a double corresponding to the ISA temperature in degrees celsius
        public static double ISATemp(double geoPotentialHeight)
        {
            // ISALayerStored is 7, so iSAlayerHeightArray[7] = 84852 is the upper limit. Heights
            // from 0 down to −2000 extend the first layer's lapse rate; for example, −2000 gives
            // 15 + 13 = 28 °C.
            var ISALayerStored = (nISALayers) ;
            // 'nISALayers' is added as buffer to always restore lowest layer.
            if (geoPotentialHeight < minISAHeight || 
            geoPotentialHeight > iSAlayerHeightArray[ISALayerStored]
                || double.IsNaN(geoPotentialHeight))
            {
                return System.Double.NaN;
            }

            double layerGrad;
            double iSAlayerTemp = iSAlayerTempBaseArray[0];
            double iSALayerBaseHeight;
            double iSALayerTopHeight;

            // Walks up the layers, adding each full layer's temperature change until it reaches
            // the layer containing the height. For example, 15000 adds 11000·(−0.0065) = −71.5 in
            // layer 0 to reach −56.5, then 4000·0 in layer 1, and returns −56.5.
            for (int i = 0; i < ISALayerStored; i++)
            {
                // i is layer height
                iSALayerBaseHeight = iSAlayerHeightArray[i];
                iSALayerTopHeight = iSAlayerHeightArray[i + 1];
                layerGrad = (iSAlayerTempLapseArray[i]/1000);
                if (geoPotentialHeight <= iSALayerTopHeight)
                {//calculates the ISA temperature at a height within layer 'i'
                    iSAlayerTemp += (geoPotentialHeight-iSALayerBaseHeight)
                        *layerGrad;
                    
                    return iSAlayerTemp;
                }

                //else
                iSAlayerTemp += (iSALayerTopHeight-iSALayerBaseHeight)
                    *layerGrad; 
            
            }
            
            // Not reached for inputs that pass the range check, because layer 6 tops out at that
            // same 84852 limit.
            throw new TheAuthorOfThisMethodScrewedUpException();
        }
        
        //Returns a double of the ISA pressure in pascals
        public static double ISAPressure(double x)
        {
            int i = 0;
            double layerGrad;
            double iSAlayerTemp;
            double iSALayerBaseHeight;
            double basePressure;
           
            if (x < minISAHeight || x > maxISAHeight || double.IsNaN(x))
            {
                return Double.NaN;
            }

            // Finds the layer i with base ≤ x ≤ top, using that layer's stored base pressure
            // instead of accumulating. Since x ≤ 84852 = iSAlayerHeightArray[7], the loop stops by
            // i = 6.
            while (x > iSAlayerHeightArray[i + 1])
            {
                i += 1;
            }

            iSALayerBaseHeight = iSAlayerHeightArray[i];
            iSAlayerTemp = iSAlayerTempBaseArray[i] + zeroCInKelvin;
            basePressure = iSAbasePressureArray[i];

            layerGrad = (iSAlayerTempLapseArray[i] / 1000);

            double e;
            // Isothermal layers with zero lapse use the exponential barometric formula. The others
            // use p_b·(T_b/(T_b + L·Δh))^(g0·M/(R·L)). At x = 0, T_b = 288.15 K and the ratio is
            // 1, so the result is 101325.
            if (layerGrad == 0)
            {
                e = Exp(-(iSAg0 * iSAAirM) * (x - iSALayerBaseHeight) /
                    (iSAAirRStar * iSAlayerTemp));
            }
            else
            {
                var denomLn = (iSAg0 * iSAAirM) / (iSAAirRStar * layerGrad);
                var parenArg = iSAlayerTemp / (iSAlayerTemp + layerGrad *
                    (x - iSALayerBaseHeight));
                e = Pow(parenArg, denomLn);
            }

            return basePressure * e;
        }
        
        //returns the atmospheric density in kg/m^3 as a double
        public static double ISADensityKgM3(double x)
        {
            var pressure = ISAPressure(x);
            var temperature = ISATemp(x);

            // Uses the ideal-gas density p·M/(R·T) with T in kelvin; at 0 this is
            // 101325·0.0289644/(8.31432·288.15) ≈ 1.225. NaN from either lookup carries through.
            return pressure*iSAAirM/(iSAAirRStar*(temperature + zeroCInKelvin));
        }

        public static double ISADensitySlugsFt3(double x)
        {
            var densityKgM3 = ISADensityKgM3(x);

            var mcubed = MetersInAFoot*MetersInAFoot*MetersInAFoot;
            // Dividing converts kilograms to slugs, and multiplying by 0.3048³ (cubic metres per
            // cubic foot) converts per m³ to per ft³; sea level gives about 0.002377.
            var densitySlugsFt3 = densityKgM3/kilogramsInASlug*mcubed;

            return densitySlugsFt3;
        }

        /// <summary>
        /// Gives the probability that nDice fair dice with faces 1..sides sum to exactly total, or
        /// to at least total. Shifting each face down by 1 turns the target into totalMinusN. A
        /// dynamic program then tracks the distribution of the shifted sum only up to that target:
        /// exact answers read one entry, and at-least answers subtract the lower entries from 1.
        /// </summary>
        private static double DiceProbability
            (double doubleSides, double doubleNDice, 
                double doubleTotal, bool exactly)
        {
            int intSides = (int) doubleSides;

            int intNDice = (int)doubleNDice;

            int intTotal = (int)doubleTotal;

            // Sides and dice count must be whole, and so must total for exact questions, or the
            // result is NaN. For at-least questions the int cast truncates total.
            if (intSides != doubleSides || 
                intNDice != doubleNDice || (exactly && intTotal != doubleTotal))
            {
                return Double.NaN;
            }

            // Early exits: a negative dice count gives 0. A total below the minimum sum nDice is
            // certain for at-least (1) and impossible for exactly (0). Non-positive sides give 0,
            // and a total above nDice·sides gives 0.
            int totalMinusN = intTotal - intNDice;
            if (intNDice < 0)
                return 0;
            if (totalMinusN < 0)
                return (exactly || intSides <= 0) ? 0 : 1;
            if (intSides <= 0)
                return 0;
            if (intTotal > intNDice * intSides)
                return 0;

            List<double> storage = new List<double>();
            List<double> nextItr = new List<double>();

            // nextItr starts as the distribution for zero dice: shifted sum 0 with probability 1
            // and zeros up to totalMinusN.
            nextItr.Add(1);

            for (int i = 0; i < totalMinusN; i++)
            {
                nextItr.Add(0);
            }
            
            //now nextItr looks like [1, 0, 0, 0, .....]

            for (int i = 0; i < intNDice; i++)
                //i only lets us know that it's the i-th iteration,
                //it isn't used for anything else
            {
                // Entry j becomes the average of the previous entries j−sides+1..j, because the
                // newest die adds 0..sides−1. For example, with 2 six-sided dice and total 7,
                // entry 5 after the second die is (6·1/6)/6 = 1/6.
                for (int j = 0; j <= totalMinusN; j++)
                {
                    double s = 0;

                    int startVal = 0;
                    if (j >= intSides)
                    {
                        startVal = j - intSides + 1;
                    }

                    for (int k = startVal; k <= j; k++)
                    {
                        s += nextItr[k];
                        //starts at k=0 (= startVal) 
                        //adds all items in nextItr
                        //until index = j
                        //sets s equal to the sum
                    }

                    storage.Add((s / intSides));
                    //fill up storage (to be nextItr) 
                    //with all integers in
                    // s/intSides and 0 <= s <= intSides
                }

                //the following lines are done because we don't
                //want to create twenty extra lists,
                //instead, we want to reuse old lists. Something like that.

                var tempList = storage;
                // The swap makes nextItr the new distribution and recycles the old list as
                // storage, which Clear empties before the next die.
                storage = nextItr;
                nextItr = tempList;
                //now nextItr has items in it s.t. 
                //the j-th items is the probability that you get a sum
                //of exactly j thus far

                storage.Clear();
            }
            
            //we want the probability of exactly or at least totalMinusN here
            double probability;

            if (exactly)
            {
                probability = nextItr[totalMinusN];
                //the total we are looking for is totalMinusN
            }
            else
            {
                // At-least is 1 minus the chance of each shifted sum below the target. roundUp
                // leaves the integer target unchanged.
                probability = 1;

                double roundedhighest = FunctionImplementations.roundUp(totalMinusN);
                for (int i = 0; i < roundedhighest; i++)
                {
                    probability -= nextItr[i];
                }
            }

            return probability;
        }

        /// <summary>
        /// Gives the binomial probability of exactly, or at least, nHeads heads in nFlips flips.
        /// NaN counts, out-of-range pHeads and negative flips return error wrappers with messages.
        /// Counts are truncated to int, nHeads above nFlips gives 0, and negative nHeads gives 0
        /// for exactly and 1 for at least.
        /// </summary>
        public static Wrapper WeightedCoinProbability
            (double pHeads, 
            double nHeadsDouble, double nFlipsDouble, bool exactly)
        {
            if (Double.IsNaN(nHeadsDouble))
            {
                return new ErrorWrapper("Number of heads must be real");
            }
            if (Double.IsNaN(nFlipsDouble))
            {
                return new ErrorWrapper("Number of flips must be real");
            }
            
            var nHeads = (int)nHeadsDouble;
            var nFlips = (int)nFlipsDouble;

            if (pHeads < 0 || pHeads > 1)
            {
                return new ErrorWrapper("Probability of heads must be between 0 and 1.");
            }
            if (nFlipsDouble < 0)
            {
                return new ErrorWrapper("Number of flips must be at least 0");
            }
            if (nHeads > nFlips)
            {
                return Wrappers.Double(0);
            }

            var ret = 0d;
            if (nHeads < 0)
            {
                ret = exactly ? 0 : 1;
            }
            else
            {
                var pTails = 1 - pHeads;
                var potentialTotals = new double[nFlips + 1];
                
                potentialTotals[0] = 1;
                
                // potentialTotals[j] holds P(j heads) and is updated in place in ascending j.
                // tempValue keeps the old entry j so the next step can use it as old j−1, giving
                // new[j] = old[j]·pTails + old[j−1]·pHeads. With pHeads 0.5 the array goes [1,0,0]
                // → [0.5,0.5,0] → [0.25,0.5,0.25].
                for (int i = 0; i < nFlips; i++) // For i desired flips
                {
                    double tempValue = 0.0, holdHoldValue;
                    for (int j = 0; j <= nFlips; j++) // For j possible totals after i flips
                    {
                        holdHoldValue = tempValue; // Prep for next iteration
                        tempValue = potentialTotals[j]; // Store this value for "next" value
                        // Next value = get tails on (i+1)st flip + get heads on (i+1)st flip
                        potentialTotals[j] =
                            tempValue * pTails + holdHoldValue * pHeads;
                    }
                }
                
                //ret is already 0 here
                
                if (exactly)
                {
                    ret = potentialTotals[nHeads];
                }
                else
                {
                    for (int i = nHeads; i <= nFlips; i++) // For number of heads from originally set value through number of flips
                    {
                        ret += potentialTotals[i];

                        if (ret > 1) //maybe not the best way to do this, but it will work
                        {
                            // The running sum is capped at 1 to absorb floating-point overshoot.
                            ret = 1;
                        }
                    }
                }
            }

            return Wrappers.Double(ret);
        }
        
        public static double D6Exactly(double nDice, double total)
        {
            return DiceProbability(6, nDice, total, true);
        }
        
        public static double pHeads(double nCoins, double nHeads)
        {
            // A coin is a two-sided die with faces 1 and 2, with each head counted as face 2, so
            // nHeads heads means a sum of nCoins + nHeads. For example, 3 coins and 2 heads give
            // total 5, shifted target 2, and probability 3/8.
            return DiceProbability(2, nCoins, nHeads + nCoins, true);
        }

        public static double D6AtLeast(double nDice, double total)
        {
            return DiceProbability(6, nDice, total, false);
        }
        
        public static double pHeadsAtLeast(double nCoins, double nHeads)
        {
            return DiceProbability(2, nCoins, nHeads + nCoins, false);
        }


        public static double DExactly(double sides, double nDice, double total)
        {
            return DiceProbability(sides, nDice, total, true);
        }

        public static double DAtLeast(double sides, double nDice, double total)
        {
            return DiceProbability(sides, nDice, total, false);
        }
        
        public static double toFraction(double x)
        {
            // These three conversions return their argument unchanged.
            return x;
        }

        public static double toMixedNumber(double x)
        {
            return x;
        }

        public static double toDecimal(double x)
        {
            return x;
        }
    }
}
