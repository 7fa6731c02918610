/*
 * Represents a fraction as a numerator and denominator of any integer-like ring type T and
 * implements field arithmetic, equality, hashing, ordering, modulo and text output over it. Plus
 * and Times build a raw result and pass it through Simplify, which divides both parts by their
 * GCD. A fraction whose numerator and denominator are both zero acts as NaN: Plus returns NaN, Mod
 * returns NaN and Compare yields -2. Any other fraction with a zero denominator is never Equal to
 * anything, and == returns false when its left side has one.
 */
using System;

namespace Zenmerio.Common.Maths.Numbers
{
    public class Fraction<T> : IFraction<T>, IField<Fraction<T>>, IRing<Fraction<T>>, IMonoid<Fraction<T>>, IEquatable<Fraction<T>>, IDisplayString, IAbelianGroup<Fraction<T>>, IGetZero<Fraction<T>>, IGetOne<Fraction<T>>, IGroup<Fraction<T>>, INaN where T : IIntegerLikeRing<T>
    {
        public T Numerator { get; set; }
        public T Denominator { get; set; }
        
        public T GetNumerator()
        {
            return Numerator;
        }

        public T GetDenominator()
        {
            return Denominator;
        }

        public Fraction(T numerator, T denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        /// <summary>
        /// When simplify is true, both parts are divided by their GCD, skipping the division when
        /// it is already one, so (6, 8, true) stores 3/4.
        /// </summary>
        public Fraction(T numerator, T denominator, bool simplify)
        {
            if (simplify)
            {
                T gcd = numerator.GCD(denominator);
                if (!gcd.IsOne())
                {
                    numerator = numerator.DivideRoundDown(gcd);
                    denominator = denominator.DivideRoundDown(gcd);
                }
            }
            Numerator = numerator;
            Denominator = denominator;
        }

        public void CopyFrom(Fraction<T> f)
        {
            Numerator = f.Numerator;
            Denominator = f.Denominator;
        }

        /// <summary>
        /// Builds a new instance holding f's numerator and denominator, which CopyFrom then assigns
        /// again from f.
        /// </summary>
        public Fraction(Fraction<T> f) : this(f.GetNumerator(), f.GetDenominator())
        {
            CopyFrom(f);
        }

        /// <summary>
        /// A zero denominator returns an unchanged copy and skips the GCD division; otherwise both
        /// parts are divided by their GCD, so 6/8 becomes 3/4.
        /// </summary>
        public Fraction<T> Simplify()
        {
            Fraction<T> result;
            T numerator = Numerator;
            T denominator = Denominator;
            if (denominator.IsZero())
            {
                result = new Fraction<T>(this);
            }
            else
            {
                T gcd = numerator.GCD(denominator);
                T numeratorResult = numerator.DivideRoundTowardsZero(gcd);
                T denominatorResult = denominator.DivideRoundTowardsZero(gcd);
                result = new Fraction<T>(numeratorResult, denominatorResult);
            }
            return result;
        }

        /// <summary>
        /// Multiplies the numerators together and the denominators together, then simplifies, so
        /// 2/3 times 3/4 gives 6/12 and then 1/2.
        /// </summary>
        public Fraction<T> Times(Fraction<T> otherFraction)
        {
            T numerator = Numerator.Times(otherFraction.Numerator);
            T denominator = Denominator.Times(otherFraction.Denominator);
            Fraction<T> result = new Fraction<T>(numerator, denominator);
            return result.Simplify();
        }

        public override string ToString()
        {
            return GetDisplayString();
        }

        /// <summary>
        /// The denominator-one check runs first, so 5/1 prints "5" and 0/1 prints "0"; NaN prints
        /// "undefined" and anything else prints as "n/d".
        /// </summary>
        public string GetDisplayString()
        {
            if (Denominator.IsOne())
            {
                return Numerator.GetDisplayString();
            }
            if (IsNaN())
            {
                return "undefined";
            }
            return Numerator.GetDisplayString() + "/" + Denominator.GetDisplayString();
        }

        /// <summary>
        /// Formats the fraction as a coefficient of the given symbol: a numerator of 1 or -1 prints
        /// only the symbol or "-" plus the symbol, so 3/4 with "x" gives "3x/4" and -1/1 gives
        /// "-x". A zero numerator over a nonzero denominator gives "0".
        /// </summary>
        public string ToString(string coefficient)
        {
            T numerator = Numerator;
            T denominator = Denominator;
            if (numerator.IsZero() && !denominator.IsZero())
            {
                return "0";
            }
            string result = (numerator.IsNegativeOne() ? "-" : numerator.IsOne() ? "" : numerator.ToString()) + coefficient;
            if (!denominator.IsOne())
            {
                result += "/" + denominator.ToString();
            }
            return result;
        }

        /// <summary>
        /// Divides the absolute numerator by the denominator and restores the numerator's sign
        /// afterwards, so -7/2 gives 7/2 = 3, then -3.
        /// </summary>
        public T GetWholeRoundTowardsZero()
        {
            T numerator = Numerator;
            bool neg = numerator.IsNegative();
            T a = numerator.AbsoluteValue();
            T b = Denominator;
            return a.DivideRoundTowardsZero(b).NegateIf(neg);
        }

        /// <summary>
        /// Cross-multiplies rather than simplifying, so 1/2 equals 2/4 because 1*4 == 2*2. A null
        /// argument or a zero denominator on either side gives false.
        /// </summary>
        public bool Equals(Fraction<T> otherFraction)
        {
            bool result = false;
            if (otherFraction != null)
            {
                if (!Denominator.IsZero() && !otherFraction.Denominator.IsZero())
                {
                    T a = Numerator.Times(otherFraction.Denominator);
                    T b = Denominator.Times(otherFraction.Numerator);
                    if (a.Equals(b))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        public bool IsNaN()
        {
            return Numerator.IsZero() && Denominator.IsZero();
        }

        /// <summary>
        /// Builds 0/0 from this fraction's zero element; only the ring type T is used, not the
        /// value.
        /// </summary>
        public Fraction<T> GetNaN()
        {
            T a = Numerator.GetZero();
            return new Fraction<T>(a, a);
        }
        /// <summary>
        /// Rewrites both operands over the LCM of their denominators, adds the numerators and
        /// simplifies: 1/4 + 1/6 becomes 3/12 + 2/12 = 5/12.
        /// </summary>
        public Fraction<T> Plus(Fraction<T> other)
        {
            Fraction<T> result;
            if (IsNaN() || other.IsNaN())
            {
                result = GetNaN();
            }
            else
            {
                T d1 = Denominator;
                T d2 = other.Denominator;
                T lcm = d1.LCM(d2);
                T n1 = this.NumeratorForDenominator(lcm);
                T n2 = other.NumeratorForDenominator(lcm);
                Fraction<T> sum = new Fraction<T>(n1.Plus(n2), lcm);
                result = sum.Simplify();
            }
            return result;
        }

        public Fraction<T> GetNegation()
        {
            return new Fraction<T>(Numerator.GetNegation(), Denominator);
        }

        public Fraction<T> GetZero()
        {
            T n = Numerator;
            return new Fraction<T>(n.GetZero(), n.GetOne());
        }

        /// <summary>
        /// A zero numerator yields 0/0, so the inverse of zero is NaN rather than a fraction with a
        /// zero denominator.
        /// </summary>
        public Fraction<T> GetInverse()
        {
            if (Numerator.IsZero())
            {
                return new Fraction<T>(Numerator, Numerator);
            }
            return new Fraction<T>(Denominator, Numerator);
        }

        /// <summary>
        /// Builds 1/1, the multiplicative identity.
        /// </summary>
        public Fraction<T> GetOne()
        {
            T a = Numerator.GetOne();
            return new Fraction<T>(a, a);
        }

        /// <summary>
        /// Hashes the simplified form, negating both parts when its denominator is negative, so
        /// 1/-2 and -1/2 both hash the same. The result is num + 23 * den.
        /// </summary>
        public override int GetHashCode()
        {
            Fraction<T> reduced = Simplify();
            bool neg = reduced.Denominator.IsNegative();
            int num = reduced.Numerator.NegateIf(neg).GetHashCode();
            int den = reduced.Denominator.NegateIf(neg).GetHashCode();
            return num + 23 * den;
        }

        /// <summary>
        /// Compares references first so that null operands never reach Equals. A zero denominator
        /// on the left side yields false even when both sides are the same object.
        /// </summary>
        public static bool operator ==(Fraction<T> f1, Fraction<T> f2)
        {
            bool result;
            bool f1IsNull = (object)f1 == null;
            bool f2IsNull = (object)f2 == null;
            if(f1IsNull && f2IsNull)
            {
                result = true;
            }
            else if(f1IsNull)
            {
                result = false;
            }
            else if (f1.Denominator.IsZero())
            {
                result = false;
            }
            else
            {
                result = f1.Equals(f2);
            }
            return result;
        }

        /// <summary>
        /// Swaps numerator and denominator with no zero check, so 0/5 becomes 5/0.
        /// </summary>
        public Fraction<T> GetMultiplicativeInverse()
        {
            return new Fraction<T>(Denominator, Numerator);
        }

        public override bool Equals(object obj)
        {
            return this.EqualsObjectImplementation(obj);
        }

        public static bool operator !=(Fraction<T> f1, Fraction<T> f2)
        {
            return !(f1 == f2);
        }

        public static Fraction<T> operator +(Fraction<T> f1, Fraction<T> f2)
        {
            return f1.Plus(f2);
        }

        public static Fraction<T> operator -(Fraction<T> f1, Fraction<T> f2)
        {
            return f1.Minus(f2);
        }

        public static Fraction<T> operator *(Fraction<T> f1, Fraction<T> f2)
        {
            return f1.Times(f2);
        }

        public static Fraction<T> operator /(Fraction<T> f1, Fraction<T> f2)
        {
            return f1.DividedBy(f2);
        }

        /// <summary>
        /// These operators compare a fraction with a plain T through CompareTo and test for exactly
        /// -1, 0 or 1.
        /// </summary>
        public static bool operator <(Fraction<T> f, T t)
        {
            return f.CompareTo(t) == -1;
        }

        public static bool operator >(Fraction<T> f, T t)
        {
            return f.CompareTo(t) == 1;
        }

        public static bool operator >=(Fraction<T> f, T t)
        {
            int comparison = f.CompareTo(t);
            return comparison == 0 || comparison == 1;
        }

        public static bool operator <=(Fraction<T> f, T t)
        {
            int comparison = f.CompareTo(t);
            return comparison == 0 || comparison == -1;
        }

        public static bool operator >=(Fraction<T> f1, Fraction<T> f2)
        {
            int comparison = Compare(f1, f2);
            return comparison == 0 || comparison == 1;
        }

        public static bool operator <=(Fraction<T> f1, Fraction<T> f2)
        {
            int comparison = Compare(f1, f2);
            return comparison == 0 || comparison == -1;
        }

        /// <summary>
        /// Returns -1, 0 or 1, or -2 when either side is NaN. Since -2 matches none of the values
        /// the operators test for, every ordering operator is false for NaN. It cross-multiplies
        /// and flips the sign once for each negative denominator. For 1/-2 against 1/3, 3 against
        /// -2 compares as 1 and is negated to -1, so 1/-2 &lt; 1/3.
        /// </summary>
        public static int Compare(Fraction<T> f1, Fraction<T> f2)
        {
            int result;
            if (f1.IsNaN() || f2.IsNaN())
            {
                result = -2;
            }
            else
            {
                int negations = 0;
                if (f1.Denominator.IsNegative())
                {
                    ++negations;
                }
                if (f2.Denominator.IsNegative())
                {
                    ++negations;
                }
                T n1d2 = f1.Numerator.Times(f2.Denominator);
                T n2d1 = f2.Numerator.Times(f1.Denominator);
                if ((negations % 2) == 0)
                {
                    result = n1d2.Compare(n2d1);
                }
                else
                {
                    result = -(n1d2.Compare(n2d1));
                }
            }
            return result;
        }

        public static bool operator >(Fraction<T> f1, Fraction<T> f2)
        {
            return Compare(f1, f2) == 1;
        }

        public static bool operator <(Fraction<T> f1, Fraction<T> f2)
        {
            return Compare(f1, f2) == -1;
        }

        /// <summary>
        /// A NaN frac1 returns frac2. A NaN frac2 makes &gt; false, so Max returns frac2 and Min
        /// returns frac1.
        /// </summary>
        public static Fraction<T> Max(Fraction<T> frac1, Fraction<T> frac2)
        {
            Fraction<T> max;
            if (frac1.IsNaN())
            {
                max = frac2;
            }
            else
            {
                max = frac1 > frac2 ? frac1 : frac2;
            }
            return max;
        }

        public static Fraction<T> Min(Fraction<T> frac1, Fraction<T> frac2)
        {
            Fraction<T> min;
            if (frac1.IsNaN())
            {
                min = frac2;
            }
            else
            {
                min = frac1 > frac2 ? frac2 : frac1;
            }
            return min;
        }

        /// <summary>
        /// Puts both fractions over the LCM of their denominators, takes the integer modulo of the
        /// numerators and simplifies. For 5/6 mod 1/4 that is 10/12 mod 3/12, giving 1/12. NaN on
        /// either side or a zero divisor returns NaN.
        /// </summary>
        public static Fraction<T> Mod(Fraction<T> frac1, Fraction<T> frac2, bool negativeOutputAllowed)
        {
            Fraction<T> result;
            if (frac1.IsNaN() || frac2.IsNaN() || frac2.IsZero())
            {
                result = frac2.GetNaN();
            }
            else
            {
                T lcd = frac1.Denominator.LCM(frac2.Denominator);
                T n1 = frac1.NumeratorForDenominator(lcd);
                T n2 = frac2.NumeratorForDenominator(lcd);
                result = new Fraction<T>(n1.Mod(n2, negativeOutputAllowed), lcd, simplify: true);
            }
            return result;
        }

        /// <summary>
        /// The IFraction&lt;T&gt; versions of GetOne and GetZero return plain T elements rather
        /// than fractions, so they are implemented explicitly beside the public Fraction-returning
        /// members of the same name.
        /// </summary>
        T IFraction<T>.GetOne()
        {
            return Numerator.GetOne();
        }

        T IFraction<T>.GetZero()
        {
            return Numerator.GetZero();
        }

        IFraction<T> IFraction<T>.Simplify()
        {
            return this.Simplify();
        }
    }
}
