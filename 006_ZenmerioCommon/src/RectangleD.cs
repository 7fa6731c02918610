/*
 * An axis-aligned rectangle with double coordinates, stored as an origin (X, Y) plus Width and
 * Height; the min edges are the origin and the max edges add the extents. ConvexHull builds the
 * bounding rectangle of a point set, and FromCoords and Union both produce their results through
 * it. Equality and hashing use the four stored doubles exactly. The NaN rectangle is the result
 * when there are no points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
    public struct RectangleD
    {
        private double _X { get; set; }
        private double _Y { get; set; }
        private double _Width { get; set; }
        private double _Height { get; set; }
        
        /// <summary>
        /// Width and height are stored as given; a negative value is not normalized, so XMax can
        /// end up below XMin.
        /// </summary>
        public RectangleD(double x, double y, double width, double height) : this()
        {
            _X = x;
            _Y = y;
            _Width = width;
            _Height = height;
        }
        
        /// <summary>
        /// The origin stays the stored corner even when oppositeCorner lies below or left of it, so
        /// (5,5) to (2,3) gives width -3 and height -2; FromCoords avoids this by going through
        /// ConvexHull.
        /// </summary>
        public RectangleD(PointD origin, PointD oppositeCorner) : this()
        {
            _X = origin.X;
            _Y = origin.Y;
            _Width = oppositeCorner.X - origin.X;
            _Height = oppositeCorner.Y - origin.Y;
        }

        public double X
        {
            get { return _X; }
            set { _X = value; }
        }
        public double Y
        {
            get { return _Y; }
            set { _Y = value; }
        }
        public double Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        public double Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public double Left
        {
            get { return _X; }
        }
        public double Right
        {
            get { return _X + _Width; }
        }
        public double XMin
        {
            get { return _X; }
        }
        public double XMax
        {
            get { return _X + _Width; }
        }

        public double YMin
        {
            get { return _Y; }
        }
        public double YMax
        {
            get { return _Y + _Height; }
        }

        public PointD Location
        {
            get { return new PointD(_X, _Y); }
        }
        public PointD OppositeCorner
        {
            get { return new PointD(_X + _Width, _Y + _Height); }
        }

        /// <summary>
        /// The default struct value, with all four components zero.
        /// </summary>
        public static RectangleD Empty
        {
            get { return new RectangleD();}
        }

        static public RectangleD NaN
		{
			get
			{
				return new RectangleD(Double.NaN, Double.NaN, Double.NaN, Double.NaN);
			}
		}

        /// <summary>
        /// Returns true if any single component is NaN, not only when all four are.
        /// </summary>
        public bool IsNaN
		{
			get
			{
                foreach (double d in new double[] { _X, _Y, _Width, _Height })
				{
					if (Double.IsNaN(d))
					{
						return true;
					}
				}
				return false;
			}
		}

		public static RectangleD ConvexHull(params PointD[] points)
		{
			RectangleD ret;
			// Min and Max would throw on an empty array, so an empty input returns the NaN
			// rectangle instead.
			if (points.Count() == 0)
			{
				ret = RectangleD.NaN;
			}
			else
			{
				var xlow = points.Min(p => p.X);
				var xhigh = points.Max(p => p.X);
				var ylow = points.Min(p => p.Y);
				var yhigh = points.Max(p => p.Y);
				var width = xhigh - xlow;
				var height = yhigh - ylow;
				// The subtraction xhigh - xlow can round so that xlow + width falls short of
				// xhigh; width is grown with AddQuantum until the right edge reaches xhigh, so
				// every point stays inside. Height is handled the same way below.
				while (xlow + width < xhigh)
				{
					width = width.AddQuantum();
				}
				while (ylow + height < yhigh)
				{
					height = height.AddQuantum();
				}
				ret = new RectangleD(xlow, ylow, width, height);
			}
			return ret;
		}

		/// <summary>
		/// The coordinates may name any two opposite corners in any order; for example,
		/// FromCoords(4,1,0,3) gives X 0, Y 1, width 4, height 2.
		/// </summary>
		public static RectangleD FromCoords(double x1, double y1, double x2, double y2)
		{
			return ConvexHull(new PointD(x1, y1), new PointD(x2, y2));
		}

		/// <summary>
		/// Each rectangle contributes its Location and OppositeCorner, so the result is their
		/// common bounding box; with no rectangles, the empty point list makes ConvexHull return
		/// NaN.
		/// </summary>
		public static RectangleD Union(params RectangleD[] rects)
		{
			List<PointD> points = new List<PointD>();
			foreach (var rect in rects)
			{
				var p1 = rect.Location;
				var p2 = rect.OppositeCorner;
				points.Add(p1);
				points.Add(p2);
			}
			return ConvexHull(points.ToArray());
		}

		public string ToShortString()
		{
            // Each cast to int truncates toward zero, so 2.9 prints as 2 and -2.9 as -2.
            return ((int)_X).ToString() + " " + ((int)_Y).ToString() + " " + ((int)_Width).ToString() + " " + ((int)_Height).ToString();
        }

        public bool Contains(RectangleD otherRect)
        {
            bool b = false;
            // The edges are compared inclusively, so a rectangle contains itself; a NaN edge on
            // either side makes its comparison false.
            if (this.Left <= otherRect.Left && this.YMin <= otherRect.YMin && this.Right >= otherRect.Right && this.YMax >= otherRect.YMax)
            {
                b = true;
            }
            return b;
        }

        public override int GetHashCode()
        {
            // Summing the hashes of the same four values that Equals compares keeps the hashes of
            // equal rectangles equal.
            return _X.GetHashCode() + _Y.GetHashCode() + _Width.GetHashCode() + _Height.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool b = false;
            // The as-cast yields no value for null or for any other type, so Equals returns false
            // for those.
            var otherRectNullable = obj as RectangleD?;
            if (otherRectNullable.HasValue)
            {
                var otherRect = otherRectNullable.Value;
                // The comparison is exact, so a NaN component makes a rectangle unequal even to
                // itself, and == and != inherit this behavior.
                if (_X == otherRect.X && _Y == otherRect.Y && _Width == otherRect.Width && _Height == otherRect.Height)
                {
                    b = true;
                }
            }
            return b;
        }

        public static bool operator ==(RectangleD rect1, RectangleD rect2)
        {
            return rect1.Equals(rect2);
        }
        public static bool operator !=(RectangleD rect1, RectangleD rect2)
        {
            return !(rect1.Equals(rect2));
        }
        
        private static string FormatDouble(double x)
        {
            var options = Maths.DisplayStrings.DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(4);
            return x.DisplayString(options);
        }
        public override string ToString()
        {
            return "RectangleD " + FormatDouble(_X) + " " + FormatDouble(_Y) + " " + FormatDouble(_Width) + " " + FormatDouble(_Height);
        }

        public PointD Center()
        {
            // The center is the origin plus half of each extent; for example, (0,0,4,2) gives
            // (2,1).
            return new PointD(this.X + this.Width / 2, this.Y + this.Height / 2);
        }

    }
}
