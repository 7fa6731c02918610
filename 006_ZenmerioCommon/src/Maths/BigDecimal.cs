/*
 * Holds an exact decimal as an integer coefficient N times ten to PowerOfTen and parses plain
 * decimal text into that form; Zero and One build a new instance on each call.
 */
using System;
using System.Numerics;

namespace Zenmerio.Common.Maths {
    public class BigDecimal {
        public BigInteger N { get; private set; }

        public int PowerOfTen { get; private set; }

        public BigDecimal(BigInteger n, int powerOfTen) {
            N = n;
            PowerOfTen = powerOfTen;
        }

        public BigDecimal(int n, int powerOfTen)
            : this(new BigInteger(n), powerOfTen) {}

        public static BigDecimal Zero {
            get { return new BigDecimal(0, 0); }
        }

        public static BigDecimal One {
            get { return new BigDecimal(1, 0); }
        }

        /// <summary>
        /// Returns null when the digits don't parse or the text holds more than one '.'; blank text
        /// gives Zero, and with asCoefficient a lone "-" reads as -1.
        /// </summary>
        public static BigDecimal Parse(string s, bool asCoefficient) {
            var work = s.Trim();
            if (work.Length == 0) {
                return BigDecimal.Zero;
            }
            if (asCoefficient && work.Equals("-")) {
                work = "-1";
            }

            var sign = 1;
            if (work.StartsWith("-")) {
                sign = -1;
                work = work.Substring(1).Trim();
            }

            var integerString = work.Replace(".", "");
            var numberOfDecimals = work.Length - integerString.Length;
            BigInteger nv;
            if (!BigInteger.TryParse(integerString, out nv)) {
                return null;
            }
            BigInteger n = sign * nv;

            switch (numberOfDecimals) {
            case 0:
                return new BigDecimal(n, 0);
            case 1:
                var dot = work.IndexOf(".");
                int length = work.Length;
                // The power is minus the count of digits after the point: for "-12.345" the sign
                // is stripped, dot is 2 and length is 6, so 2+1-6 = -3 and N = -12345.
                var powerOfTen = dot + 1 - length;
                return new BigDecimal(n, powerOfTen);
            default:
                return null;
            }
        }

    }
}
