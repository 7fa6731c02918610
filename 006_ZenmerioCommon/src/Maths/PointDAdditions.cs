/*
 * Vector helpers for the double-based PointD. They cover NaN detection, length, normalization,
 * argument, rotation, dot product, distance and a zero test. A space-separated text encoding uses
 * round-trip number formatting and has a matching decoder, which fills X and Y only for the parts
 * it finds.
 */
using System;
using System.Linq;

namespace Zenmerio.Common.Maths
{
    public static class PointDAdditions
    {
        public static PointD NaN
        {
            get
            {
                var d = double.NaN;
                var result = new PointD(d, d);
                return result;
            }
        }

        /// <summary>
        /// Only a point with both coordinates NaN counts, so (NaN, 1) is not NaN and IsSane returns
        /// true for it.
        /// </summary>
        public static bool IsNaN(this PointD point)
        {
            var x = point.X;
            var y = point.Y;
            var result = false;
            if (double.IsNaN(x) && double.IsNaN(y))
            {
                result = true;
            }
            return result;
        }

        public static bool IsSane(this PointD point)
        {
            var result = !IsNaN(point);
            return result;
        }

        /// <summary>
        /// A zero-length vector returns (0,0) instead of dividing by zero. Otherwise the point is
        /// multiplied by the inverse length, e.g. (3,4) has length 5, so the factor is 0.2.
        /// </summary>
        public static PointD Normalized(this PointD point)
        {
            var length = Length(point);
            if (length == 0)
            {
                return new PointD(0,0);
            }
            var invLength = ((double)1)/length;
            var result = point.Times(invLength);
            return result;
        }

        /// <summary>
        /// The angle from the positive x axis, in radians from -π to π.
        /// </summary>
        public static double Argument(this PointD point)
        {
            return System.Math.Atan2(point.Y, point.X);
        }

        public static double Length(this PointD point)
        {
            var x = point.X;
            var y = point.Y;
            var sumSq = x*x + y*y;
            var result = Math.Sqrt(sumSq);
            return result;
        }

        /// <summary>
        /// Counterclockwise rotation by the given radians, e.g. (1,0) by π/2 gives about (0,1),
        /// with a tiny floating error in x.
        /// </summary>
        public static PointD Rotate(this PointD point, double counterclockwiseRadians)
        {
            var x = point.X;
            var y = point.Y;
            var newX = x*Math.Cos(counterclockwiseRadians) - y*Math.Sin(counterclockwiseRadians);
            var newY = x*Math.Sin(counterclockwiseRadians) + y*Math.Cos(counterclockwiseRadians);
            var result = new PointD(newX, newY);
            return result;
        }

        /// <summary>
        /// Dot product, e.g. (1,2) with (3,4) gives 3 + 8 = 11.
        /// </summary>
        public static double Times(this PointD point1, PointD point2)
        {
            var result = point1.X*point2.X + point1.Y*point2.Y;
            return result;
        }

        public static string ToShortString(this PointD This)
        {
            // The int casts truncate toward zero, so (2.7, -1.9) prints "2 -1".
            string ans = ((int)This.X) + " " + ((int)This.Y);
            return ans;
        }

        /// <summary>
        /// Returns a string from which the vector can be recreated via 'Decode'.
        /// </summary>
        public static string Encoding(this PointD point)
        {
            var x = point.X;
            var y = point.Y;
            // The "R" round-trip format keeps full double precision, e.g. (0.1, 2) encodes as "0.1
            // 2".
            var strX = x.ToString("R");
            var strY = y.ToString("R");
            var result = strX + " " + strY;
            return result;
        }

        /// <summary>
        /// Constructs a vector from the string produced by the 'Encoding' method.
        /// </summary>
        public static PointD Decode(string encodedPoint)
        {
            var split = " ".ToCharArray();
            // Splitting on spaces with empty entries removed lets runs of spaces act as one
            // separator. Parts beyond the second are ignored, and a single part such as "5" sets
            // only X.
            var strings = encodedPoint.Split(split, StringSplitOptions.RemoveEmptyEntries);
            var result = new PointD();
            var count = strings.Count();
            if (count > 0)
            {
                result.X = FloatAdditions.TryParse(strings[0]);
            }
            if (count > 1)
            {
                result.Y = FloatAdditions.TryParse(strings[1]);
            }
            return result;
        }

        public static double Distance(this PointD p1, PointD p2)
        {
            // Length of the difference, e.g. (1,1) to (4,5) is 5.
            var result = Length(p1.Minus(p2));
            return result;
        }

        public static bool IsZero(this PointD p)
        {
            // Exact comparison, so tiny nonzero coordinates do not count as zero.
            var result = p.X == 0 && p.Y == 0;
            return result;
        }
    }
}
