using System;
using System.Drawing;

namespace Zenmerio.Common
{
	/// <summary>
	/// Padding or margin: four edge widths in drawing units (left, top, right, bottom).
	/// </summary>
	public struct ThicknessF
	{
		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }

		public ThicknessF(float left, float top, float right, float bottom) : this()
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		/// <summary>
		/// The same width on the left and right, and another on the top and bottom.
		/// </summary>
		public ThicknessF(float leftAndRight, float topAndBottom) : this(leftAndRight, topAndBottom, leftAndRight, topAndBottom)
		{
		}

		public ThicknessF(float uniform) : this(uniform, uniform, uniform, uniform)
		{
		}

		public static ThicknessF Zero { get; } = new ThicknessF(0, 0, 0, 0);

		/// <summary>
		/// The unset marker: every edge is NaN.
		/// </summary>
		public static ThicknessF NaN()
		{
			return new ThicknessF(float.NaN);
		}

		public bool IsNaN()
		{
			return float.IsNaN(Left) || float.IsNaN(Top) || float.IsNaN(Right) || float.IsNaN(Bottom);
		}

		public LinearMeasure LinearWidth()
		{
			return Left + Right;
		}

		public LinearMeasure LinearHeight()
		{
			return Top + Bottom;
		}

		/// <summary>
		/// The room the thickness takes in each direction: left plus right by top plus bottom.
		/// </summary>
		public SizeF LinearSize()
		{
			return new SizeF(Left + Right, Top + Bottom);
		}

		/// <summary>
		/// The same as LinearSize.
		/// </summary>
		public SizeF SizeF()
		{
			return LinearSize();
		}

		/// <summary>
		/// Each edge rounded to the nearest whole unit.
		/// </summary>
		public ThicknessF RoundedThickness => new ThicknessF(Left.RoundToFloat(), Top.RoundToFloat(), Right.RoundToFloat(), Bottom.RoundToFloat());

		/// <summary>
		/// Each edge multiplied by factor, rounded to whole units unless round is false. Times(-1)
		/// turns an inset into an outset.
		/// </summary>
		public ThicknessF Times(float factor, bool round = true)
		{
			var result = new ThicknessF(Left * factor, Top * factor, Right * factor, Bottom * factor);
			return round ? result.RoundedThickness : result;
		}

		public static ThicknessF operator +(ThicknessF a, ThicknessF b)
		{
			return new ThicknessF(a.Left + b.Left, a.Top + b.Top, a.Right + b.Right, a.Bottom + b.Bottom);
		}

		public static ThicknessF operator -(ThicknessF a, ThicknessF b)
		{
			return new ThicknessF(a.Left - b.Left, a.Top - b.Top, a.Right - b.Right, a.Bottom - b.Bottom);
		}

		public static bool operator ==(ThicknessF a, ThicknessF b)
		{
			return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
		}

		public static bool operator !=(ThicknessF a, ThicknessF b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is ThicknessF other && this == other;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Left, Top, Right, Bottom);
		}

		#region Proportional thicknesses

		/// <summary>
		/// Edges given in centimetres on the main screen, each rounded to whole units.
		/// </summary>
		public static ThicknessF ProportionalThicknessCM(float left, float top, float right, float bottom)
		{
			var screen = Screen.MainScreen;
			return new ThicknessF(screen.ScreenCM(left, true), screen.ScreenCM(top, true), screen.ScreenCM(right, true), screen.ScreenCM(bottom, true));
		}

		public static ThicknessF ProportionalThicknessCM(float leftAndRight, float topAndBottom)
		{
			return ProportionalThicknessCM(leftAndRight, topAndBottom, leftAndRight, topAndBottom);
		}

		public static ThicknessF ProportionalThicknessCM(float uniform)
		{
			return ProportionalThicknessCM(uniform, uniform, uniform, uniform);
		}

		public static ThicknessF ProportionalThicknessMM(float uniform)
		{
			return ProportionalThicknessCM(uniform / 10);
		}

		/// <summary>
		/// Edges given in inches on the main screen, each rounded to whole units.
		/// </summary>
		public static ThicknessF ProportionalThicknessIN(float left, float top, float right, float bottom)
		{
			var screen = Screen.MainScreen;
			return new ThicknessF(screen.ScreenInches(left, true), screen.ScreenInches(top, true), screen.ScreenInches(right, true), screen.ScreenInches(bottom, true));
		}

		/// <summary>
		/// Each edge is the geometric mean of two readings of the same number: as inches on the
		/// main screen, and as a proportion of the screen's shorter side. A large screen thus gets
		/// more padding than the inch reading alone gives, but less than the proportion alone.
		/// For example, 0.1 on a 400 dpi screen whose shorter side is 1600 units gives the mean
		/// of 40 and 160, 80.
		/// </summary>
		public static ThicknessF GeometricMeanScreenAndInchProportionalThickness(ThicknessF proportions)
		{
			var screen = Screen.MainScreen;
			float shorterSide = Math.Min(screen.PixelSize.Width, screen.PixelSize.Height) / screen.Scale;
			Func<float, float> mean = (float p) =>
			{
				var inchValue = screen.ScreenInches(p);
				var screenValue = p * shorterSide;
				return ((float)Math.Sqrt(inchValue * screenValue)).RoundToFloat();
			};
			return new ThicknessF(mean(proportions.Left), mean(proportions.Top), mean(proportions.Right), mean(proportions.Bottom));
		}

		#endregion

		public override string ToString()
		{
			return string.Format("{{{0},{1},{2},{3}}}", Left, Top, Right, Bottom);
		}

		public string ToShortString()
		{
			return ToString();
		}
	}
}
